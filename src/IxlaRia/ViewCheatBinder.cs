
namespace IxlaRia
{
    public class ViewCheatBinder : BinderHelper
    {
        public override void BindInjections()
        {
            // Unbinding first lets this binder replace any IIxlaRiaCheats binding made earlier
            // with the heroes cheats singleton.
            BinderHelper.injectionBinder.Unbind<IIxlaRiaCheats>();
            this.BindTypeToSingleton<IIxlaRiaCheats, AntViewHeroesCheats>();
        }
        public override void BindMediators()
        {
        }
        public override void BindCommands()
        {
        }
    }
}
