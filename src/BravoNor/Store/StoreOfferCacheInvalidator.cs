/*
 * Command that clears cached store offer data: it invalidates the targeted offers service only
 * when that service implements Invalidatable, then always invalidates the store offers service.
 */
using BravoNor.Core.Utilities;
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.Store
{
	/// <summary> This command will invalidate the cache for the store offers</summary>
	public class StoreOfferCacheInvalidator : HeroesCommand
	{
		[Inject]
		public TargetedOffersService TargetedOffersService { private get; set; }

		[Inject]
		public StoreOffersService StoreOffersService { private get; set; }

		public StoreOfferCacheInvalidator() {}
		
		public override void Execute()
		{
			// A soft cast, so a targeted offers service without Invalidatable is skipped instead
			// of throwing.
			var invalidatableOffers = TargetedOffersService as Invalidatable;
			if (invalidatableOffers != null)
			{
				invalidatableOffers.Invalidate();
			}

			StoreOffersService.Invalidate();
		}
	}
}
