using UnityEngine;

//this class is used to create words for the spell-checker for both Text and Audio
[System.Serializable]

public class Word
{

    /// <summary>
    /// Spelling is the answer that is checked, and Pronunciation is the clip that is played for it.
    /// </summary>
    public string Spelling;
    public AudioClip Pronunciation;
    public int Difficulty;

}
