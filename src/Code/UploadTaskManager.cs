using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace upico.Code
{
	/// <summary>
	/// Uploads queued tasks one by one on its own thread and reports the progress
	/// </summary>
	public class UploadTaskManager
	{
		private readonly Queue<UploadTask> queue_ = new Queue<UploadTask>();
		private readonly Func<int, bool> showProgress_;
		private readonly String album_;
		private Thread worker_;
		private bool running_;

		/// <summary>
		/// showProgress gets 0 to 100 while a task is sent, and 0 when the queue is empty
		/// </summary>
		public UploadTaskManager(Func<int, bool> showProgress, bool loadToLastSessionAlbum)
		{
			showProgress_ = showProgress;
			album_ = loadToLastSessionAlbum ? "last" : "new";
		}

		/// <summary>
		/// Starts the worker thread
		/// </summary>
		public void Start()
		{
			running_ = true;
			worker_ = new Thread(Run);
			worker_.IsBackground = true;
			worker_.Start();
		}

		/// <summary>
		/// Lets the worker end after the task it is sending
		/// </summary>
		public void Stop()
		{
			lock (queue_)
			{
				running_ = false;
				Monitor.Pulse(queue_);
			}
		}

		/// <summary>
		/// Queues a task
		/// </summary>
		public void AddTask(UploadTask task)
		{
			lock (queue_)
			{
				queue_.Enqueue(task);
				Monitor.Pulse(queue_);
			}
		}

		private void Run()
		{
			while (true)
			{
				UploadTask task;
				lock (queue_)
				{
					while (running_ && queue_.Count == 0)
						Monitor.Wait(queue_);
					if (!running_)
						return;
					task = queue_.Dequeue();
				}
				try
				{
					Upload(task);
				}
				catch (WebException) { }
				catch (IOException) { }
				bool empty;
				lock (queue_)
				{
					empty = queue_.Count == 0;
				}
				if (empty)
					showProgress_(0);
			}
		}

		/// <summary>
		/// Sends all files of the task as one multipart request
		/// </summary>
		private void Upload(UploadTask task)
		{
			String boundary = "----upico" + DateTime.Now.Ticks.ToString("x");
			MemoryStream body = new MemoryStream();
			Write(body, String.Format("--{0}\r\nContent-Disposition: form-data; name=\"hash\"\r\n\r\n{1}\r\n", boundary, task.Hash));
			Write(body, String.Format("--{0}\r\nContent-Disposition: form-data; name=\"album\"\r\n\r\n{1}\r\n", boundary, album_));
			foreach (String file in task.Files)
			{
				Write(body, String.Format("--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, Path.GetFileName(file)));
				byte[] data = File.ReadAllBytes(file);
				body.Write(data, 0, data.Length);
				Write(body, "\r\n");
			}
			Write(body, String.Format("--{0}--\r\n", boundary));

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(WebHelper.Server + "upload");
			request.Method = "POST";
			request.ContentType = "multipart/form-data; boundary=" + boundary;
			request.ContentLength = body.Length;
			request.AllowWriteStreamBuffering = false;
			byte[] bytes = body.GetBuffer();
			int percent = 0;
			using (Stream stream = request.GetRequestStream())
			{
				for (int sent = 0; sent < body.Length; )
				{
					int count = (int)Math.Min(8192, body.Length - sent);
					stream.Write(bytes, sent, count);
					sent += count;
					int now = (int)(100L * sent / body.Length);
					if (now != percent)
					{
						percent = now;
						showProgress_(percent);
					}
				}
			}
			request.GetResponse().Close();
		}

		private static void Write(Stream stream, String text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
