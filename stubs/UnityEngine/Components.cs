// Stand-in for the Unity engine: physics (box raycasts, a ground plane at y = 0), animation, audio, light, terrain and assets.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Stops only at the plane y = 0, unlike Unity, where Move also stops at colliders.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded)
                position.y = 0;
            transform.position = position;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction.Normalize();
            foreach (var gameObject in EngineLoop.Objects)
            {
                var box = gameObject.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !gameObject.activeInHierarchy)
                    continue;
                var min = gameObject.transform.position + box.center - box.size / 2;
                var max = min + box.size;
                float near = 0, far = maxDistance;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    || !Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, direction.z, min.z, max.z, ref near, ref far))
                    continue;
                // A ray that starts inside a box does not hit it.
                if (near > 0 && near < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = gameObject.transform, distance = near };
            }
            return hitInfo.transform != null;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (System.Math.Abs(direction) < 1e-6f)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public float drag;
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        private string _playing;

        public AnimationClip clip;

        public void Play() { _playing = clip.name; }
        public void CrossFade(string animation) { _playing = animation; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which queues the animation.
        /// </summary>
        public void CrossFadeQueued(string animation) { }
        public bool IsPlaying(string animation) { return _playing == animation; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Light : Behaviour
    {
    }

    public class Terrain : Behaviour
    {
        public float treeCrossFadeLength;
        public float treeDistance;
        public float detailObjectDistance;
    }

    public class Sprite : Object
    {
    }
}
