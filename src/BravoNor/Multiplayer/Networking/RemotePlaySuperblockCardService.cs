/*
 * Empty class that gives RemotePlayService the PlaySuperblockCardService interface. All behavior
 * is inherited.
 */
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class RemotePlaySuperblockCardService : RemotePlayService, PlaySuperblockCardService
	{
	}
}
