/*
 * Provides animations in two ways: by constructing a new instance and injecting its dependencies,
 * or by asking the injector's binder for an instance of the type.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class EffectAnimationFactory
    {
        [Inject]
        public IInjector Injector { private get; set; }
        
        public virtual T CreateEffectAnimation<T>() where T : EffectAnimation, new()
        {
            var effectAnimation = new T();
            // Injection fills the new instance's [Inject] properties before it is returned.
            Injector.Inject(effectAnimation);
            return effectAnimation;
        }

        public virtual T GetEffectAnimationInstance<T>() where T : EffectAnimation
        {
            return Injector.binder.GetInstance<T>();
        }
    }
}
