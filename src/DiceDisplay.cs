/*
 * Shows the first numberOfDice icons and hides the rest; for example, 2 with five icons activates
 * indices 0 and 1.
 */
using UnityEngine;

public class DiceDisplay : MonoBehaviour
{
    [SerializeField]
    private GameObject[] dice;

    public void UpdateDice(int numberOfDice)
    {
        for (int i = 0; i < dice.Length; i++)
        {
            bool shouldBeActive = i < numberOfDice;
            dice[i].SetActive(shouldBeActive);
        }
    }
}
