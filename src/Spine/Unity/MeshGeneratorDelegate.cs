/*
 * Callback type that receives its own copy of the buffers struct, whose arrays are still shared.
 */
using UnityEngine;

namespace Spine.Unity
{
	public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
}
