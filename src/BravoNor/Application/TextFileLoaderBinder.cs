/*
 * Binds TextFileLoader to WebTextFileLoader on Android and to FileSystemTextFileLoader elsewhere,
 * deciding with the DefineReader passed in at construction. The binding is neither a singleton nor
 * cross-context.
 */
using BravoNor.Common;
using strange.extensions.injector.api;

namespace BravoNor.Application
{
    public class TextFileLoaderBinder : MvcsContextBinder
    {
        private readonly DefineReader DefineReader;

        public TextFileLoaderBinder(DefineReader defineReader)
        {
            this.DefineReader = defineReader;
        }

        public static TextFileLoaderBinder GetInstance(DefineReader defineReader)
        {
            return new TextFileLoaderBinder(defineReader);
        }

        // Called to bind the context's global dependencies
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Bind creates the binding first; SetBinding then picks its concrete type.
            IInjectionBinding binder = injectionBinder.Bind<TextFileLoader>();
            SetBinding(binder, DefineReader);
        }

        private static void SetBinding(IInjectionBinding binding, DefineReader defineReader)
        {
            if (defineReader.IsAndroid(false))
            {
                binding.To<WebTextFileLoader>();
            }
            else
            {
                binding.To<FileSystemTextFileLoader>();
            }
        }
    }
}
