using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FacialAnimationController : MonoBehaviour
{
    // Reference to the SpriteRenderer for the face
    public SpriteRenderer faceSpriteRenderer;

    // List of all face sprites here
    public Sprite defaultFace;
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
        // initialize the dictionary with the expression names and corresponding sprites
        faceExpressions = new Dictionary<string, Sprite>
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

    // Method to update the face expression based on a condition
    public void SetFaceExpression(string conditionKey)
    {
        // Check if the condition key exists in the dictionary
        if (faceExpressions.ContainsKey(conditionKey))
        {
            // Keys are case-sensitive; an unknown key leaves the current face and logs a warning.
            faceSpriteRenderer.sprite = faceExpressions[conditionKey];
        }
        else
        {
            
            Debug.LogWarning("Face expression for condition " + conditionKey + " not found!");
        }
    }

    /// <summary>
    /// Sets the sprite directly, without a dictionary lookup, so it works even if the dictionary is
    /// not built yet.
    /// </summary>
    public void SetEndGameFace(){
        faceSpriteRenderer.sprite = endGameFace;
    }
}
