/*
 * Keeps one grid square's alive flag and paints it black when alive, white when dead; clicks flip
 * it only while not playing, and GameManager sets it each generation.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    [HideInInspector] public bool isDead;
    SpriteRenderer sr;

    void Start()
    {
        isDead = true;
        sr = GetComponent<SpriteRenderer>();
    }

    void ToggleState()
    {
        isDead = !isDead;
        sr.color = isDead ? Color.white : Color.black;
    }

    /// <summary>
    /// Any string other than these two keeps the flag but still repaints.
    /// </summary>
    public void SetState(string state)
    {
        if (state == "dead")
        {
            isDead = true;
        }

        if (state == "alive")
        {
            isDead = false;
        }
        sr.color = isDead ? Color.white : Color.black;
    }

    void OnMouseDown()
    {
        if (!GameManager.Instance.Playing)
        {
            ToggleState();
        }
    }
}
