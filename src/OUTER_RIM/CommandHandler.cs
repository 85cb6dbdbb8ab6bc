using EntityEngine;

namespace OUTER_RIM
{
	public interface CommandHandler
	{
		/// <summary>
		/// Receives a command code with one integer argument.
		/// </summary>
		void handle(int command, int val, World w);
	}
}
