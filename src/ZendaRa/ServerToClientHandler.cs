/*
 * Handler type that takes one untyped object payload and returns nothing.
 */
using System.Security;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZendaRa
{
	public delegate void ServerToClientHandler(object data);
}
