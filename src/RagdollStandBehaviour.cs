/*
 * While switched on by SetActive, turns each listed bone part of the way toward its rest angle
 * every frame, taking the shorter way round. Example: force 5 at 60 frames per second closes about
 * 8% of the remaining angle per frame.
 */
using System;
using UnityEngine;

public class RagdollStandBehaviour : MonoBehaviour
{
    public _Muscle[] muscles;
    private bool correctMovement;


    void Update()
    {
        if (correctMovement)
        {
            foreach (var muscle in muscles)
            {
                muscle.ActivateMuscle();
            }
        }
    }
    public void SetActive(bool active)
    {
        correctMovement = active;
    }

    [Serializable]
    public class _Muscle
    {
        public Rigidbody2D bone;
        public float restRotation;
        public float force;


        public void ActivateMuscle()
        {
             bone.MoveRotation(Mathf.LerpAngle(bone.rotation, restRotation, force * Time.deltaTime));
        }

    }


}
