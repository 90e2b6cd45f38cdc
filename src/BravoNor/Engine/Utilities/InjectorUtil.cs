/*
 * Builds a StrangeIoC injector with a new binder, reflector and factory.
 */
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.reflector.impl;

namespace BravoNor.Engine.Utilities
{
    public static class InjectorUtil
    {
        public static IInjector CreateInjector()
        {
            var injector = new Injector
            {
                binder = new InjectionBinder(),
                reflector = new ReflectionBinder(),
                factory = new InjectorFactory()
            };

            // The binder needs a link back to its injector, which can only be set after the object
            // initializer has created the injector.
            injector.binder.injector = injector;
            
            return injector;
        }
    }
}
