/*
 * Base persister that stores one value of T in a protobuf file under the player data store's base
 * path, with the file name supplied by each subclass. The GenericProtobufPersister is created on
 * first use and then reused, so the path is resolved only once per instance. Load, write and
 * delete each log the file name on the persistence channel before delegating.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
	public abstract class AbstractIdentityBasedPersister<T> : Persister<T> where T : new()
	{
		private GenericProtobufPersister<T> IdentityAwarePersister;

		[Inject]
		public PlayerDataStoreLocator PlayerDataStoreLocator
		{
			protected get;
			set;
		}

		[Inject]
		public FilePaths FilePaths
		{
			private get;
			set;
		}

		[Inject]
		public FileSystem FileSystem
		{
			private get;
			set;
		}

		[Inject]
		public ISerializationPlatform SerializationPlatform
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger ChannelLogger
		{
			protected get;
			set;
		}

		private GenericProtobufPersister<T> GetPersister()
		{
			if (IdentityAwarePersister == null)
			{
				IdentityAwarePersister = GenericProtobufPersister<T>.GetInstance(PathForFile(), FilePaths, FileSystem, SerializationPlatform, ChannelLogger);
			}
			return IdentityAwarePersister;
		}

		/// <summary>
		/// The name is appended directly to the base path with no separator added, so one of the
		/// two must supply it.
		/// </summary>
		protected abstract string GetFileName();

		private string PathForFile()
		{
			return PlayerDataStoreLocator.GetBasePath() + GetFileName();
		}

		public virtual T LoadOrCreate()
		{
			ChannelLogger.LogVerbose("PERSISTENCE", $"LoadOrCreate: {GetFileName()}");
			return GetPersister().LoadOrCreate();
		}

		public virtual void Write(T item)
		{
			ChannelLogger.LogVerbose("PERSISTENCE", $"Write: {GetFileName()}");
			GetPersister().Write(item);
		}

		public virtual void Delete()
		{
			ChannelLogger.LogVerbose("PERSISTENCE", $"Delete: {GetFileName()}");
			GetPersister().Delete();
		}

		public virtual bool FileExists()
		{
			return GetPersister().FileExists();
		}
	}
}
