/*
 * Fulfills a gem purchase from a commit request DTO and reports a fulfillment result.
 */
using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Purchasing
{
    public interface PurchaseWithGemsFulfillmentService
    {
            void RequestPurchaseWithGemFulfillment(CommitGemsPurchaseRequestDto requestDto, Action<PurchaseFulfillmentServiceResults> onCompletion);
    }
}
