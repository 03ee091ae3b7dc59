// Stand-in for UnityEngine (Unity engine): AsyncOperation and ResourceRequest.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool finished;

		public bool isDone { get { return finished; } }
		/// <summary>
		/// Progress jumps from 0 to 1; Unity reports values in between.
		/// </summary>
		public float progress { get { return finished ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			finished = true;
			completed?.Invoke(this);
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}
}
