using UnityEngine;

// The same fades, on the SAC logo.
[System.Serializable]
public class SACSplash : BrilaraSplash {
}
