// Stand-in for UnityEngine (Unity engine): Rigidbody2D. Dynamic bodies move by their velocity under gravity;
// no contact solving.
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		internal float angularVelocity;     // degrees a second
		internal Vector2 force;
		internal float torque;

		public float rotation
		{
			get { return transform.rotation.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
		}

		public void AddForce(Vector2 force) { this.force = this.force + force; }

		public void AddTorque(float torque) { this.torque += torque; }

		// One physics step of dt seconds (Runner's PhysicsStep).
		internal void Step(float dt)
		{
			if (bodyType == RigidbodyType2D.Static) return;
			if (bodyType == RigidbodyType2D.Dynamic)
			{
				velocity = velocity + (Physics2D.gravity * gravityScale + force * (1f / mass)) * dt;
				angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
			}
			force = Vector2.zero;
			torque = 0f;
			transform.position = transform.position + (Vector3)(velocity * dt);
			if (angularVelocity != 0f) rotation = rotation + angularVelocity * dt;
		}
	}
}
