/*
 * Data for one conflicting persona: its position in the original ID array, persona ID, display
 * name, and a corruption flag that gets it pruned before display.
 */
namespace IxlaRia
{
	public  class IdentityData : object
	{
		public int Index;
		public string PersonaID;
		public string DisplayName;
		public bool IsDataCorrupt;

		public IdentityData (int index, string pid)
		{
			Index = index;
			PersonaID = pid;
			DisplayName = string.Empty;
			IsDataCorrupt = false;
		}

		public IdentityData (IdentityData data)
		{
			Index = data.Index;
			PersonaID = data.PersonaID;
			DisplayName = data.DisplayName;
			IsDataCorrupt = data.IsDataCorrupt;
		}

		public virtual  IdentityData Clone ()
		{
			return new IdentityData (this);
		}
	}
}
