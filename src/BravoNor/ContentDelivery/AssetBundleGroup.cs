/*
 * Describes a group of asset bundles as a list of name and version pairs, with value equality for
 * entries and a hash for the group.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.ContentDelivery
{
	[Serializable]
	public class AssetBundleGroup
	{
		[Serializable]
		public class Info
		{
			public string Name;

			public int Version;

			public Info(string name, int version)
			{
				Name = name;
				Version = version;
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}
				Info info = obj as Info;
				if (info == null)
				{
					return false;
				}
				return Name == info.Name && Version == info.Version;
			}

			public override int GetHashCode()
			{
				// Name must be non-null here. For example, Name hash 12 with Version 5 gives 12 ^
				// 5 = 9.
				return Name.GetHashCode() ^ Version;
			}
		}

		public List<Info> Contents = new List<Info>();

		public override int GetHashCode()
		{
			// The hash starts from the entry count and XORs in each entry, so order doesn't
			// matter. Two entries give 2 ^ h1 ^ h2.
			int num = Contents.Count;
			foreach (Info current in Contents)
			{
				num ^= current.GetHashCode();
			}
			return num;
		}
	}
}
