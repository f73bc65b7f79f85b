/*
 * Tints the start colour of the particle system on this object according to word difficulty.
 */
using UnityEngine;

public class ColorSetter : MonoBehaviour
{
    public ParticleSystem Particle;
    public Color StartColor
    {
        set
        {
            // MainModule is a handle onto the particle system, so writing through this local copy
            // changes the system itself.
            ParticleSystem.MainModule main = Particle.main;
            main.startColor = new ParticleSystem.MinMaxGradient(value);
        }
    }

    public void SetColor(int Difficulty)
    {
        Particle = GetComponent<ParticleSystem>();
        // Difficulty 0, or any value outside 1 to 3, leaves the colour unchanged.
        if (Difficulty == 1) StartColor = Color.green;
        if (Difficulty == 2) StartColor = Color.yellow;
        if (Difficulty == 3) StartColor = Color.red;
    }

}
