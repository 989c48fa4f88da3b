// Stands in for the Unity engine: the built-in components. They hold their data; nothing is rendered or played.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        internal Vector3 torque;
        // Unity's default force mode: the force acts over one physics step of 0.02 s.
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
        public void AddTorque(Vector3 t) { torque += t; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    public class Renderer : Component { public bool enabled = true; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }

    // Art is a blank placeholder.
    public class Sprite : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // A plain pinhole projection into pixels, z being the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float z = p.z == 0 ? 1e-5f : p.z;
            return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }
        public void Emit(int count) { particleCount += count; }
    }

    // A screen-space texture: its position is read in viewport units, its scale as a share of the screen.
    public class GUITexture : Behaviour
    {
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 c = transform.position, s = transform.localScale;
            return System.Math.Abs(screenPosition.x - c.x * Screen.width) <= s.x * Screen.width / 2
                && System.Math.Abs(screenPosition.y - c.y * Screen.height) <= s.y * Screen.height / 2;
        }
    }
}
