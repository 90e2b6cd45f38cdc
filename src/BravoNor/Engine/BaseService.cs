/*
 * Abstract base for services. Subclasses implement Process and report the outcome through the
 * dispatch helpers, which call whichever callback is set and do nothing when it is null.
 */
using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Engine {

    public abstract class BaseService : Service {

        public Action OnSuccess { get; set; }
        public Action<ServiceFailure> OnFailure { get; set; }

        public abstract void Process(Play play);

        protected void DispatchSuccessDelegate() {
            if (OnSuccess != null) {
                OnSuccess();
            }
        }

        protected void DispatchFailureDelegate(ServiceFailure reason) {
            if (OnFailure != null) {
                OnFailure(reason);
            }
        }
    }
}
