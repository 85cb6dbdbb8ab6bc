using EntityEngine;

namespace OUTER_RIM
{
	public interface CommandHandler
	{
		/// <summary>
		/// The value of a command that takes none.
		/// </summary>
		const int NULL = 0;

		/// <summary>
		/// Receives a command code with one integer argument.
		/// </summary>
		void handle(int command, int val, World w);
	}
}
