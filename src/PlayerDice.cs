/*
 * Throws dice toward the pointer. Each release of a fire or submit button, while dice remain,
 * spends one die, spawns the prefab at this object with a random rotation and launches its
 * Rigidbody2D toward the mouse point in world space. ReturnDice gives a die back, and both paths
 * pass the new count to the display.
 */
using UnityEngine;

public class PlayerDice : MonoBehaviour
{
    [SerializeField]
    private GameObject dicePrefab;
    [SerializeField]
    private DiceDisplay diceDisplay;

    [SerializeField]
    private float linearVelocity = 30f;
    [SerializeField]
    private float angularVelocity = 1000f;

    [Space]
    public int NumberOfDice = 5;

    private readonly bool ClampingOn = true;

    void Update()
    {
        // At zero or below no throw happens, so throwing never pushes the count negative.
        if (NumberOfDice <= 0)
        {
            return;
        }

        if (Input.GetButtonUp("Fire1") ||
             Input.GetButtonUp("Fire2") ||
                Input.GetButtonUp("Fire3") ||
                   Input.GetButtonUp("Submit"))
        {
            NumberOfDice--;
            diceDisplay.UpdateDice(NumberOfDice);

            // The z of 10 sets how far from the camera the clamped screen point is mapped into the
            // world.
            Vector3 mousePosition = new Vector3(
                ClampingOn ? Mathf.Clamp(Input.mousePosition.x, 0, Screen.width) : Input.mousePosition.x,
                ClampingOn ? Mathf.Clamp(Input.mousePosition.y, 0, Screen.height) : Input.mousePosition.y,
                10f);
            Vector3 targetPosition = Camera.main.ScreenToWorldPoint(mousePosition);

            Rigidbody2D diceRigidbody = Instantiate(dicePrefab,
                    transform.position,
                    Random.rotationUniform)
                .GetComponent<Rigidbody2D>();

            // Normalizing keeps only the direction, so the launch speed equals linearVelocity
            // however far away the pointer is.
            diceRigidbody.linearVelocity = (Vector2)(targetPosition - transform.position).normalized * linearVelocity;
            // The float overload gives a spin between -1000 and 1000 degrees per second with the
            // default multiplier.
            diceRigidbody.angularVelocity = Random.Range(-1, 1f) * angularVelocity;

            SFXManager.Instance.RollDice.Play();
        }
    }

    public void ReturnDice()
    {
        NumberOfDice += 1;
        diceDisplay.UpdateDice(NumberOfDice);
    }
}
