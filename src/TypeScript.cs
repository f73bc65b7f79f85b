/*
 * Handles keyboard typing into DisplayText, with a movable caret drawn by BlinkThing. Update only
 * acts while CanType is set; FilmController sets it when the intro ends and HealthController
 * clears it at game over. Update inserts letters, deletes with Backspace, moves the caret with the
 * arrow keys and toggles settings on Escape. It sends Return to CheckAnswer and Space to
 * RepeatWord on whichever text controller sits on this object. LetterPosition stores the caret as
 * an offset from the end of the text, and each edit passes through AutomaticCapitalisation before
 * UpdateBlinkPosition places the caret from the new text layout.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;

public class TypeScript : MonoBehaviour
{
    public TextMeshProUGUI DisplayText;
    public Transform BlinkThing;
    public Animator WritingAnimator;
    private string AllowedInputs = "abcdefghijklmnopqrstuvwxyz";
    private string Letter;
    /// <summary>
    /// The caret is stored as an offset from the end: 0 is after the last letter and -Length is
    /// before the first. For "Cat", -1 sits between "a" and "t".
    /// </summary>
    private int LetterPosition = 0;

    private TextController TextController;
    private TutorialTextController TutorialTextController;

    public bool CanType = false;

    public Settings Settings;

    private Vector3 BlinkStartPosition;
    private void Awake()
    {
        // Fixed local caret start points for each scene, used whenever the caret is before the
        // first letter.
        if (SceneManager.GetActiveScene().name == "TutorialScene") BlinkStartPosition = new Vector3(-395.3f, -26f, 0);
        else BlinkStartPosition = new Vector3(-338.8f, -26.8f, 0);

        Vector3 Worldposition = DisplayText.transform.TransformPoint(BlinkStartPosition);
        // Only x comes from the converted point; y follows the text object.
        BlinkThing.position = new Vector2(Worldposition.x, DisplayText.transform.position.y);
    }

    void Start()
    {
        TextController = GetComponent<TextController>();
        // Either reference can be null. Update checks TextController first.
        TutorialTextController = GetComponent<TutorialTextController>();
    }

    void Update()
    {
        if (CanType)
        { 
            // Every listed letter pressed in this frame is inserted, in alphabetical order.
            for (int i = 0; i < AllowedInputs.Length; i++)
            {
                Letter = AllowedInputs[i].ToString();
                if (Input.GetKeyDown(Letter))
                {
                    // The clamp comes first because the text may have shrunk since the caret last
                    // moved, for example after a checked answer cleared it.
                    if (LetterPosition < -DisplayText.text.Length) LetterPosition =  -DisplayText.text.Length;
                    // The letter goes in at Length + offset. "Cat" with offset -1 and key "r"
                    // gives "Cart", and the offset stays -1, so the caret remains before "t".
                    DisplayText.text = DisplayText.text.Insert(DisplayText.text.Length + LetterPosition, Letter);
                    DisplayText.text = AutomaticCapitalisation(DisplayText.text);
                    UpdateBlinkPosition();
                    WritingAnimator.SetTrigger("Write");
                    MusicController.Instance.PlaySound(5);
                }
            }
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                if (DisplayText.text != "")
                {
                    // At the start of the text there is nothing left of the caret, so only the
                    // caret refresh, animation and sound happen.
                    if (LetterPosition != -DisplayText.text.Length)
                    {
                        StringBuilder sb = new StringBuilder(DisplayText.text);
                        // Removes the letter left of the caret. "Cart" with offset -1 removes
                        // index 2, "r", which gives "Cat" and leaves the offset unchanged.
                        sb = sb.Remove(sb.Length + LetterPosition - 1, 1);
                        DisplayText.text = AutomaticCapitalisation(sb.ToString());
                    }
                    UpdateBlinkPosition();
                    WritingAnimator.SetTrigger("Write");
                    MusicController.Instance.PlaySound(6);
                }
            }
            if (Input.GetKeyDown(KeyCode.Return))
            {
                
                // The main-game controller takes precedence; the tutorial controller is used only
                // when there is none on this object.
                if (TextController != null)
                {
                    TextController.CheckAnswer();
                    // CheckAnswer may clear the text, so the offset is clamped before the caret
                    // moves.
                    if (LetterPosition < -DisplayText.text.Length) LetterPosition = -DisplayText.text.Length;
                    UpdateBlinkPosition();
                }   
                else
                {
                    TutorialTextController.CheckAnswer();
                    if (LetterPosition < -DisplayText.text.Length) LetterPosition = -DisplayText.text.Length;
                    UpdateBlinkPosition();
                }
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (TextController != null)
                {
                    TextController.RepeatWord();
                }
                else
                {
                    TutorialTextController.RepeatWord();
                }
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                LetterPosition += 1;
                // Offsets are held between -Length and 0, so the caret stays within the text.
                if (LetterPosition > 0) LetterPosition = 0;
                UpdateBlinkPosition();
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                LetterPosition -= 1;
                if (LetterPosition < -DisplayText.text.Length) LetterPosition = -DisplayText.text.Length;
                UpdateBlinkPosition();
            } 
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape only toggles the panel; typing stays enabled.
                Settings.ToggleSettings();
            }
        }
    }

    /// <summary>
    /// Moves the caret to the gap nearest the mouse, comparing horizontal positions only. Slot 0 is
    /// the left edge of the first letter and slot i + 1 is the right edge of letter i, so Length
    /// letters give Length + 1 slots. The first of equal minimums wins, and the slot becomes the
    /// offset index - Length. Empty text leaves everything unchanged.
    /// </summary>
    public void InputTextClicked()
    {
        // Refreshes textInfo so character positions match the current text.
        DisplayText.ForceMeshUpdate();

        //If text box is not empty
        if (DisplayText.text.Length != 0)
        {
            float[] distanceToMousePositionArray = new float[DisplayText.text.Length + 1];
            int index;

            //First position
            Vector3 firstCharacterPosition = DisplayText.textInfo.characterInfo[0].bottomLeft;
            Vector3 firstCharacterWorldPosition = DisplayText.transform.TransformPoint(firstCharacterPosition);

            distanceToMousePositionArray[0] = Mathf.Abs(Input.mousePosition.x - firstCharacterWorldPosition.x);


            //Loop through each character to get position
            for (int i = 0; i < DisplayText.text.Length; i++)
            {
                Vector3 characterPosition = DisplayText.textInfo.characterInfo[i].bottomRight;
                Vector3 characterWorldPosition = DisplayText.transform.TransformPoint(characterPosition);
                distanceToMousePositionArray[i + 1] = Mathf.Abs(Input.mousePosition.x - characterWorldPosition.x);
            }

            //Get closest index
            index = System.Array.IndexOf(distanceToMousePositionArray, distanceToMousePositionArray.Min());
            // For "Cat", a click nearest the right edge of "a" gives slot 2 and offset -1.
            LetterPosition = index - DisplayText.text.Length;

            //Should not go out of range
            if (index != 0)
            {
                //Get character previous position and move the blinky blink thing there
                Vector3 previousCharacterPosition = DisplayText.textInfo.characterInfo[index - 1].bottomRight;
                Vector3 previousCharacterWorldPosition = DisplayText.transform.TransformPoint(previousCharacterPosition);
                BlinkThing.position = new Vector2(previousCharacterWorldPosition.x, DisplayText.transform.position.y);
            }
            else
            {
                //Means index was 0, set cursor to the start of the first character
                Vector3 startCharacterPosition = DisplayText.textInfo.characterInfo[0].bottomLeft;
                Vector3 startCharacterWorldPosition = DisplayText.transform.TransformPoint(startCharacterPosition);
                BlinkThing.position = new Vector2(startCharacterWorldPosition.x, DisplayText.transform.position.y);
            }
        }
    }

    /// <summary>
    /// Uppercases the first character and lowercases all the others, so "cAT" becomes "Cat". Empty
    /// input is returned unchanged.
    /// </summary>
    string AutomaticCapitalisation(string InsertString)
    {
        if (InsertString != "")
        {
            StringBuilder sb = new StringBuilder(InsertString);
            char Cap0 = sb[0];
            sb.Remove(0, 1).Insert(0, Cap0.ToString().ToUpper());
            for (int i = 1; i < sb.Length; i++)
            {
                char Cap = sb[i];
                sb.Remove(i, 1).Insert(i, Cap.ToString().ToLower());
            }
            InsertString = sb.ToString();
        }
        return InsertString;
    }

    private void UpdateBlinkPosition()
    {
        // The letter positions are read from textInfo right after this refresh, so they match the
        // text as just edited.
        DisplayText.ForceMeshUpdate(); // Ensure that the text is updated before getting the character info

        // Index of the letter to the left of the caret. A value of -1 means the caret is at the
        // start or the text is empty, in which case the stored start point is used instead.
        int PreviousCharacterIndex = DisplayText.text.Length + LetterPosition - 1;

        if (PreviousCharacterIndex != -1)
        {
            //Get character previous position and move the blinky blink thing there
            Vector3 previousCharacterPosition = DisplayText.textInfo.characterInfo[PreviousCharacterIndex].bottomRight;
            Vector3 previousCharacterWorldPosition = DisplayText.transform.TransformPoint(previousCharacterPosition);
            BlinkThing.position = new Vector2(previousCharacterWorldPosition.x, DisplayText.transform.position.y);
        }
        else
        {
            Vector3 firstCharacterWorldPosition = DisplayText.transform.TransformPoint(BlinkStartPosition);
            BlinkThing.position = new Vector2(firstCharacterWorldPosition.x, DisplayText.transform.position.y);
        }
    }
}
