/*
 * Declares the age-gate contract: store an entered age, expose a nullable birth date, and report
 * compliance.
 */
using System;

namespace BravoNor.AgeGate
{
	public interface AgeValidationService
	{
		int GetAge();
		DateTime? GetBirthDate();
		void SetNewAge(int age);
		bool IsAgeCompliant();
		bool HasEnteredAge();
		void RefreshCompliance();
		void Start();
	}
}
