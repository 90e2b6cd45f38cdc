/*
 * Contract for a service that processes a play and reports the result through success or failure
 * callbacks.
 */
using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Engine {
    public interface Service {

        Action OnSuccess { get; set; }
        Action<ServiceFailure> OnFailure { get; set; }

        void Process(Play play);
    }
}
