/*
 * Appends one serialized event as a line to the user's data file, creating the file when it is
 * absent. Run returns 1 after writing and 0 when the event is dropped.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace PelbeRo
{
    public class EventWrite : QueuedEvent
    {
    	public EventWrite(SessionData new_sessionData, EventData new_zalravanEvent)
        {
            sessionData = new_sessionData;
			zalravanEvent = new_zalravanEvent;
        }

		private EventData zalravanEvent { get; set; }

		override public int Run()
        {
        	StreamWriter writer = null;

        	// Get file based params
        	string dataFile = Utils.GetDataFile(sessionData.User);

        	// if data file doesn't exist, create it
            if(!File.Exists(dataFile))
            {
                writer = File.CreateText(dataFile);
            }
            // file exists; is it too big?
            else
            {
                FileInfo fileInfo = new FileInfo(dataFile);
                // Size is checked before appending, so with the 1048576-byte limit a file of
                // 1048575 bytes still takes one more line and can end over the limit.
                if(fileInfo.Length >= Config.MAX_DATA_FILESIZE)
                {
                    if(Config.LOG_ENABLED)
                    {
                        Debug.Log(Config.LOG_TAG + "Data file >= max size " + Config.MAX_DATA_FILESIZE + ". Event discarded.");
                    }
                    return 0;
                }
                writer = File.AppendText(dataFile);
            }

			string payload = zalravanEvent.Serialize();
            writer.WriteLine(payload);
            writer.Close();
            // A result of 1 makes EventStore.Flush dequeue this task.
            if(File.Exists(dataFile))
            {
            	if(Config.LOG_ENABLED)
                {
					Debug.Log(Config.LOG_TAG + "Event write success: " + zalravanEvent);
				}
                return 1;
            }
            return 0;
        }
    }
}
