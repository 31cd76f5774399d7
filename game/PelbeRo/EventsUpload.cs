    /*
     * Uploads a batch of stored events for one user. Run reads up to MAX_UPLOAD_EVENTS lines from
     * the user's data file into a JSON array and copies any further lines into a separate upload
     * file. It then starts Send as a coroutine on Zalravan.instance and at once swaps the upload
     * file in as the new data file. Run always reports 1, so EventStore dequeues it whatever
     * happens.
     */
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
	using System.Collections;
	using System.Collections.Generic;
    using UnityEngine;

namespace PelbeRo
{
    public class EventsUpload : QueuedEvent
    {
    	public EventsUpload(SessionData new_sessionData)
        {
            sessionData = new_sessionData;
        }

		override public int Run()
        {
        	string customerId = sessionData.User;
			string payload = Read(Utils.GetDataFile(customerId));

			if(!string.IsNullOrEmpty(payload))
			{
				Zalravan.instance.StartCoroutine(Send(sessionData, payload, Utils.GetTime()));
				// This runs before the POST finishes, so the sent lines are already gone from disk
				// when Send gets a result.
				UpdateDataFile();
			}

			return 1;
        }

		private void UpdateDataFile()
        {
			string uploadFile = Utils.GetDataFile(Config.DATA_UPLOAD_FILENAME);
			string dataFile = Utils.GetDataFile(sessionData.User);
            if(File.Exists(dataFile))
            {
                File.Delete(dataFile);
            }

            // The remainder file takes the data file's name; the old data file is deleted first
            // because File.Move fails when the destination exists.
            File.Move(uploadFile, dataFile);
            File.Delete(uploadFile);
        }

		private string Read(string path)
        {
        	if(Config.LOG_ENABLED)
            {
				Debug.Log(Config.LOG_TAG + " Uploading events from filename: " + path);
			}

			// Check is file exists
			if(!File.Exists(path))
			{
				if(Config.LOG_ENABLED)
	            {
					Debug.Log(Config.LOG_TAG + " No data, nothing to upload.");
				}
				return string.Empty;
			}

			string payload = null;

			// create temp upload file; delete if already exists
			string uploadFile = Utils.GetDataFile(Config.DATA_UPLOAD_FILENAME);
            if(File.Exists(uploadFile))
            {
                File.Delete(uploadFile);
            }
            StreamWriter fileWriter = File.CreateText(uploadFile);

            // Write out lines to batch upload and put remainder into upload file
			StreamReader fileReader = File.OpenText(path);
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			int numEvents = 0;
			string eventLine = null;
			string newline = System.Environment.NewLine;
            while((eventLine = fileReader.ReadLine()) != null)
			{
            	if(numEvents < Config.MAX_UPLOAD_EVENTS)
                {
					numEvents++;
                    if(numEvents > 1)
                    {
                        buf.Append(",");
                    }
					buf.Append(eventLine);
                }
                // file queues remainder
                else
                {
					fileWriter.Write(eventLine + newline);
                }
			}
			fileWriter.Close();
			fileReader.Close();
			fileReader = null;
			fileWriter = null;

			// An existing but empty data file leaves buf empty, so payload stays null and Run
			// skips sending.
			if(buf.Length > 0)
			{
				payload = "[" + buf.ToString() + "]";
			}

			if(!File.Exists(uploadFile))
			{
				if(Config.LOG_ENABLED)
	            {
					Debug.Log(Config.LOG_TAG + "Could not create temporary file: " + uploadFile);
				}
			}
			if(Config.LOG_ENABLED)
            {
				Debug.Log(Config.LOG_TAG + " Uploading " + numEvents + " event(s).");
			}
			return payload;
		}

		public IEnumerator Send(SessionData sessionData, string payload, long time)
        {
			if(Config.LOG_ENABLED)
            {
				Debug.Log(Config.LOG_TAG + " EventTransport - Executing HTTP Post");
			}

			string url = Zalravan.instance.APIEndpointBatchURL;

			WWWForm httpPost = new WWWForm();
			httpPost.AddField(Utils.P_APP, sessionData.App);
			httpPost.AddField(Utils.P_PLATFORM, sessionData.Platform);
			httpPost.AddField(Utils.P_USER, sessionData.User);
			httpPost.AddField(Utils.P_SESSION, sessionData.Session);
			httpPost.AddField(Utils.P_BATCH_TIME, time.ToString());
			// The events travel as one form field holding the JSON array text, beside the app,
			// platform, user, session and batch time fields.
			httpPost.AddField(Utils.P_EVENTS, payload);

			WWW request = new WWW(url, httpPost);
			yield return request;

			// A failed request is only logged; nothing is retried or written back to disk.
			if(request.error != null)
			{
				if(Config.LOG_ENABLED)
	            {
					Debug.Log(Config.LOG_TAG + "EventUpload - Error completing request: " + request.error);
				}
			}
		}
    }
}
