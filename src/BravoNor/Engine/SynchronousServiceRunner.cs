/*
 * Runs a service and returns its outcome as a ServiceFailure value, with DidNotFail for success.
 * Both callbacks are subscribed before Process is called, and each handler unsubscribes both. The
 * result is therefore current only if the service reports before Process returns; otherwise the
 * previous Response is returned, which starts as DidNotFail.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Engine {
    public class SynchronousServiceRunner {

        readonly Service Service;

        ServiceFailure Response;

        public SynchronousServiceRunner(Service service) {
            Service = service;
        }

        public ServiceFailure ProcessPlay(Play play) {
            Service.OnSuccess += HandleServiceSuccess;
            Service.OnFailure += HandleServiceFailure;
            Service.Process(play);
            return Response;
        }

        void HandleServiceSuccess() {
            RemoveServiceHandlers();
            Response = ServiceFailure.DidNotFail;
        }

        void HandleServiceFailure(ServiceFailure failure) {
            RemoveServiceHandlers();
            Response = failure;
        }

        void RemoveServiceHandlers() {
            Service.OnSuccess -= HandleServiceSuccess;
            Service.OnFailure -= HandleServiceFailure;
        }
    }
}
