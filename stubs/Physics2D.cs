// Stand-in for Unity's 2D physics: bodies move by their velocity, slow by linear damping and spin;
// overlapping circle colliders on layers that may touch send the collision and trigger messages.
// There is no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 linearVelocity;
    public float angularVelocity, linearDamping;
}

public abstract class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class CircleCollider2D : Collider2D
{
    public float radius = .5f;
}

public class Collision2D
{
    public Collider2D collider;
}

public static class LayerMask
{
    // Host only: the layer names, by index.
    public static readonly List<string> names = new() { "Default" };

    public static int NameToLayer(string layerName) => names.IndexOf(layerName);
}

public static class Physics2D
{
    private static readonly HashSet<(int, int)> ignored = new();
    private static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
    {
        foreach ((int, int) pair in new[] { (layer1, layer2), (layer2, layer1) })
        {
            if (ignore) ignored.Add(pair);
            else ignored.Remove(pair);
        }
    }

    internal static void Step(float deltaTime)
    {
        foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
        {
            // No gravity acts here, unlike Unity, where a dynamic body is also pulled by
            // Physics2D.gravity times its gravity scale.
            body.linearVelocity *= 1 / (1 + deltaTime * body.linearDamping);
            body.transform.position += (Vector3)(body.linearVelocity * deltaTime);
            body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * deltaTime, Vector3.forward) * body.transform.rotation;
        }

        List<CircleCollider2D> colliders = Engine.Live<CircleCollider2D>().Where(c => c.enabled).ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                CircleCollider2D a = colliders[i], b = colliders[j];
                // The radii ignore the transform's scale, unlike Unity, which scales a circle by
                // the larger of its x and y scale.
                float reach = a.radius + b.radius;
                if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))
                    || ((Vector2)(a.transform.position - b.transform.position)).sqrMagnitude > reach * reach)
                {
                    continue;
                }

                now.Add((a, b));
                bool stay = touching.Contains((a, b)) || touching.Contains((b, a));
                if (a.isTrigger || b.isTrigger)
                {
                    if (stay) continue;
                    Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    string message = stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Engine.SendAll(a.gameObject, message, new Collision2D { collider = b });
                    Engine.SendAll(b.gameObject, message, new Collision2D { collider = a });
                }
            }
        }
        // No Exit messages and no trigger Stay messages are ever sent, unlike Unity.
        touching = now;
    }
}
