/*
 * Picks the low-end-device checker by platform: the iOS checker when DefineReader reports iOS,
 * otherwise the never checker. Both checkers shown return false from IsLowEndDevice.
 */
namespace BravoNor.Application
{
	public class LowEndDeviceCheckerFactory
	{
		private readonly DefineReader DefineReader;

		protected LowEndDeviceCheckerFactory(DefineReader defineReader)
		{
			DefineReader = defineReader;
		}

		public static LowEndDeviceCheckerFactory GetFactoryInstance(DefineReader defineReader)
		{
			return new LowEndDeviceCheckerFactory(defineReader);
		}

		public LowEndDeviceChecker CreateLowEndDeviceChecker()
		{
			if (DefineReader.IsIOS(false))
			{
				return new IosLowEndDeviceChecker();
			}
			else
			{
				return new NeverLowEndDeviceChecker();
			}
		}
	}
}
