using System;
using BravoNor.Engine.Data;

namespace BravoNor.Identity
{
	/// <summary>
	/// Brings a loaded user up to the current form: the legacy id and install date are no longer
	/// kept, so a user still carrying them is cleared of them.
	/// </summary>
	public class UserMigrationUtil
	{
		/// <summary>
		/// Returns whether the user changed and needs writing back.
		/// </summary>
		public virtual bool MigrateVersion(User user)
		{
			bool changed = user.LegacyProperty_Id != null || user.LegacyProperty_InstallDateTime != default(DateTime);
			user.LegacyProperty_Id = null;
			user.LegacyProperty_InstallDateTime = default(DateTime);
			return changed;
		}
	}
}
