/*
 * Contract for reading a SubModule configuration and writing a module back with a string.
 */
namespace Cynebex.Drawing.Common.Utility
{
	interface ISubConfig
	{
		SubModule ReadConfig();

		void WriteConfig(SubModule module , string str);
	}
}
