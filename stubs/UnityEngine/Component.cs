// Stand-in for UnityEngine.Component, Behaviour, Transform and RectTransform (positions without
// rotation or scale of children, which no script here needs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject game_object;

        public GameObject gameObject { get { return game_object; } internal set { game_object = value; } }
        public Transform transform { get { return game_object.transform; } }
        public string tag { get { return game_object.tag; } set { game_object.tag = value; } }
        public override string name { get { return game_object.name; } set { game_object.name = value; } }

        internal override bool IsDestroyed { get { return destroyed || game_object == null || game_object.destroyed; } }

        public T GetComponent<T>() where T : class
        {
            return game_object.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls neither OnEnable nor OnDisable here, which Unity calls when a
        /// behaviour is switched on or off.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component
    {
        Vector3 local_position;
        [NonSerialized] Transform parent_transform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get { return parent_transform; } }
        public Vector3 localPosition { get { return local_position; } set { local_position = value; } }

        public Vector3 position
        {
            get { return parent_transform == null ? local_position : parent_transform.position + local_position; }
            set { local_position = parent_transform == null ? value : value - parent_transform.position; }
        }

        public void SetParent(Transform new_parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent_transform != null)
                parent_transform.children.Remove(this);
            parent_transform = new_parent;
            if (new_parent != null)
                new_parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        /// <summary>
        /// Translate adds straight to the local position, while Unity's default moves along the
        /// object's own axes, so the two agree only while the object and its parents are unrotated
        /// and unscaled.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            local_position += translation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
