// Stands in for the maker's shared library LanroNix.Utilities: the log sink its clients write to.
namespace LanroNix.Utilities
{
	public interface ILog
	{
		void Debug(string message);
		void Warning(string message);
		void Error(string message);
	}
}
