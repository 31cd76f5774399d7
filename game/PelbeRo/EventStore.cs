    /*
     * Queues event writes and upload requests, then runs them in order when Flush is driven as a
     * coroutine. Add and Upload only enqueue, so nothing touches disk or network until Flush.
     */
    using System.Security.Cryptography;
	using System.Collections;
	using System.Collections.Generic;
    using UnityEngine;

namespace PelbeRo
{
	public class EventStore
	{
		private Queue tasks;
		public EventStore()
		{
			tasks = new Queue();

			if(Config.LOG_ENABLED)
			{
				Debug.Log(Config.LOG_TAG + " EventStore - up");
			}
		}

		public void Add(SessionData sessionData, EventData zalravanEvent)
		{
			if(Config.LOG_ENABLED)
			{
				Debug.Log(Config.LOG_TAG + " EventStore - queuing EventWrite: " + zalravanEvent);
			}
			tasks.Enqueue(new EventWrite(sessionData, zalravanEvent));
		}

		public void Upload(SessionData sessionData)
		{
			tasks.Enqueue(new EventsUpload(sessionData));

			if(Config.LOG_ENABLED)
			{
				Debug.Log(Config.LOG_TAG + "EventStore - queuing EventUpload");
			}
		}

		public IEnumerator Flush()
        {
			// The loop walks a copy of the queue; each Run result of 1 dequeues one entry from the
			// real queue, and the Clear that follows empties it whatever the results were.
			Queue iterationQueue = (Queue) tasks.Clone();
			foreach(QueuedEvent queuedEvent in iterationQueue)
			{
				int result = queuedEvent.Run();
				if(result == 1)
				{
					tasks.Dequeue();
				}
			}
			tasks.Clear();
			iterationQueue = null;
			yield return null;
		}
	}
}
