using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A tutorial prefab shown one step at a time. A step marked as waiting asks for input before
    /// the next one; a step marked as a sequence end asks for the next combat animation; past the
    /// last step the view is complete.
    /// </summary>
    public class TutorialView : strange.extensions.mediation.impl.View
    {
        public GameObject[] Steps = new GameObject[0];
        public bool[] StepWaitsForInput = new bool[0];
        public bool[] StepEndsSequence = new bool[0];

        public readonly Signal WaitForInputSignal = new Signal();
        public readonly Signal ReadyForNextSequenceSignal = new Signal();
        public readonly Signal CompleteSignal = new Signal();

        private int CurrentStep = -1;

        private void Start()
        {
            ShowNextStep();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void ShowNextStep()
        {
            if (CurrentStep >= 0 && CurrentStep < Steps.Length && Steps[CurrentStep] != null)
            {
                Steps[CurrentStep].SetActive(false);
            }
            CurrentStep++;
            if (CurrentStep >= Steps.Length)
            {
                CompleteSignal.Dispatch();
                return;
            }
            if (Steps[CurrentStep] != null)
            {
                Steps[CurrentStep].SetActive(true);
            }
            if (CurrentStep < StepEndsSequence.Length && StepEndsSequence[CurrentStep])
            {
                ReadyForNextSequenceSignal.Dispatch();
            }
            else if (CurrentStep >= StepWaitsForInput.Length || StepWaitsForInput[CurrentStep])
            {
                WaitForInputSignal.Dispatch();
            }
        }
    }
}
