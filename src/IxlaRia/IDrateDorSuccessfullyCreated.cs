/*
 * View contract with an initializer and two modes: account created and claim gift.
 */
using UnityEngine;

namespace IxlaRia
{
    public interface IDrateDorSuccessfullyCreated
    {
        void InitializeView();
        void SetToAccountCreatedMode();
        void SetToClaimGiftMode();
    }
}
