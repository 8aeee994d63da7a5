// Stand-in for the game engine's built-in components (UnityEngine): Animator and its controllers,
// Rigidbody, colliders, Collision, AudioSource and ParticleSystem. They hold values only: there is
// no physics, animation or sound here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return overrides.TryGetValue(name, out var clip) ? clip : null; }
            set { overrides[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        RuntimeAnimatorController controller;

        // A new controller starts every layer in its default state.
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                states.Clear();
            }
        }

        /// <summary>
        /// The layer count is fixed at 1 whenever a controller is set. In Unity it is however many
        /// layers the controller defines.
        /// </summary>
        public int layerCount { get { return controller == null ? 0 : 1; } }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        // Host-facing: what the animator state machine would read.
        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out var v) && (bool)v;
        }

        // Host-facing: the animation sets float parameters.
        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out var v) ? (float)v : 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return states.TryGetValue(layerIndex, out var s) ? s : default(AnimatorStateInfo);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            states[layer] = new AnimatorStateInfo { nameHash = stateNameHash, normalizedTime = normalizedTime };
        }

        /// <summary>
        /// This Update does nothing, so normalizedTime never advances. Unity's Animator.Update
        /// evaluates the state machine and moves its time forward.
        /// </summary>
        public void Update(float deltaTime)
        {
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collision
    {
        // Host-facing: the host reports a collision with this object.
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        float size = 1f;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>A view on the system: setting startSize changes the system's start size.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve startSize
            {
                get { return new MinMaxCurve(system.size); }
                set { system.size = value.constant; }
            }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }
}
