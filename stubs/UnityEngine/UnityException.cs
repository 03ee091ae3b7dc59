// Stand-in for UnityEngine (Unity engine): UnityException, MissingComponentException, UnassignedReferenceException.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message) { }
	}

	public class UnassignedReferenceException : Exception
	{
		public UnassignedReferenceException(string message) : base(message) { }
	}
}
