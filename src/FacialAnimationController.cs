using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class FacialAnimationController : MonoBehaviour
{
    // Reference to the SpriteRenderer for the face
    public SpriteRenderer faceSpriteRenderer;

    // List of all face sprites here; defaultFace is declared in FacialAnimationController.Expressions.cs
    public Sprite shockedFace;
    public Sprite smile;
    public Sprite hugSmile;
    public Sprite tickleSmile;
    public Sprite endGameFace;
    public Sprite finalHug;
    public Sprite dizzy;
    public Sprite wow;

    //dictionary to hold face expressions with a link to sprites
    private Dictionary<string, Sprite> faceExpressions;
    
    /// <summary>
    /// The dictionary is filled in Start, so SetFaceExpression must not be called from another
    /// Awake or before this Start has run.
    /// </summary>
    void Start()
    {
        // Start periodic blinking
        InvokeRepeating("Blink", blinkInterval, blinkInterval);

        // initialize the dictionary with the expression names and corresponding sprites; names are
        // matched in any letter case
        faceExpressions = new Dictionary<string, Sprite>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "default", defaultFace },
            { "shock", shockedFace },
            { "smile", smile },
            { "hug", hugSmile },
            { "tickle", tickleSmile },
            {"end",endGameFace },
            {"dizzy", dizzy },
            {"wow", wow },
            {"finalHug", finalHug }
        };

        // set the initial face expression to "default"
        SetFaceExpression("default");
    }

    // The expressions that the switch in FacialAnimationController.Expressions.cs does not name
    private void SetDictionaryExpression(string conditionKey)
    {
        // Check if the condition key exists in the dictionary; an unknown key leaves the current
        // face and logs a warning.
        if (faceExpressions.ContainsKey(conditionKey))
        {
            faceRenderer.sprite = faceExpressions[conditionKey];
        }
        else
        {
            
            Debug.LogWarning("Face expression for condition " + conditionKey + " not found!");
        }
    }
}
