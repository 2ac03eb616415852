using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    [SerializeField]
    private NavMeshAgent agent;

    public Transform Target;

    public ClearCondition ClearCondition;

    [SerializeField]
    private float minimumStepSpeed = 15;

    [SerializeField]
    private float secondsBetweenSteps = 2;

    private float timeOfLastStep;

    private void Awake()
    {
        // The agent must not rotate or reorient the object, since movement happens in the XY
        // plane.
        agent.updateRotation = false;
        agent.updateUpAxis = false;
    }

    void Update()
    {
        agent.destination = Target.position;
        // Aims at a point 9 units along -Z from the target, so the facing never lies flat in the
        // XY plane.
        transform.LookAt(Target.position + Vector3.back*9f);

        // Step sounds need both enough speed and secondsBetweenSteps since the last one.
        if (agent.velocity.magnitude < minimumStepSpeed) return;
        if (timeOfLastStep + secondsBetweenSteps > Time.time) return;

        timeOfLastStep = Time.time;
        SFXManager.Instance.OctopusWalk.Play();
    }

    public void Die()
    {
        ClearCondition.EnemyDied();
        // The object lingers 1.2 seconds; removing the agent and body now stops chasing and
        // physics meanwhile, and Update stops so it no longer uses the removed agent.
        Invoke(nameof(DestroyGameObject), 1.2f);
        enabled = false;
        Destroy(GetComponent<NavMeshAgent>());
        Destroy(GetComponent<Rigidbody2D>());
    }

    void DestroyGameObject()
    {
        Destroy(gameObject); 
    }
}
