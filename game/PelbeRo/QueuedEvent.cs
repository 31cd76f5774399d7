namespace PelbeRo
{
	/// <summary>
	/// A task held by EventStore until Flush runs it. Run returns 1 when the task is done.
	/// </summary>
	public abstract class QueuedEvent
	{
		protected SessionData sessionData { get; set; }

		public abstract int Run();
	}
}
