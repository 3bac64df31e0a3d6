using UnityEngine;

// The same panel as the instructions, with the credits page.
[System.Serializable]
public class Credits : InstructionsN {
}
