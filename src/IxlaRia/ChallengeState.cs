using System.Text;

namespace IxlaRia
{
	/// <summary>
	/// This is a data class to track the state of a challenge in client analytics
	/// </summary>
	public class ChallengeState
	{
		/// <summary>
		/// These fields are plain mutable fields and are never validated. Any of them may be null
		/// when ToString runs.
		/// </summary>
		private ChallengeStatus 	status;
		private string 				challengeID;
		private string 				personaID;
		private string				metadataPlayer;
		private string				metadataOpponent;

		#region Accessors

		public ChallengeStatus		Status {
			get {	return status;	}
			set {	status = value;	}
		}

		public string				ChallengeID {
			get {	return challengeID;	}
			set {	challengeID = value;	}
		}

		public string				PersonaID {
			get {	return personaID;	}
			set {	personaID = value;	}
		}

		public string				GameMetadataPlayer {
			get {	return metadataPlayer;	}
			set {	metadataPlayer = value;	}
		}

		public string				GameMetadataOpponent {
			get {	return metadataOpponent;	}
			set {	metadataOpponent = value;	}
		}

		#endregion

		/// <summary>
		///	To string of all members in the challenge state
		/// </summary>
		public override string ToString ()
		{
			// AppendFormat prints null fields as empty text, so a partly filled state still
			// formats without error.
			string display = "==> Challenge Status\n";
			string msg = new StringBuilder ("FriendUser:\n")
				.AppendFormat (" Challenge ID: {0}\n", ChallengeID)
				.AppendFormat (" ChallengeCurrentStatus: {0}\n", Status.GetDescription () )
				.AppendFormat (" Opponent Persona ID: {0}\n", PersonaID )
				.AppendFormat (" Player Meta: {0}\n", metadataPlayer )
				.AppendFormat (" Opponent Meta: {0}", metadataOpponent ).ToString ();

			display += msg;
			return display;
		}

	}
}
