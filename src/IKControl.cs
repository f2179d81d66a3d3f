using UnityEngine;
/// <summary>
/// Aims the head and both hands at the tool for the current level. Index is PlayerPrefs "Level"
/// minus one, so level 1 uses lookobj[0]; a level of 0 or above the array length throws.
/// </summary>
public class IKControl : MonoBehaviour {
    protected Animator animator;
    public bool ikActive { get; set; }
    public Transform[] lookobj ;
    public GameObject activebutton;
    // Use this for initialization
    void Start () 
    {
        animator = GetComponent<Animator>();
    }
    void Update()
    {
    }
    public void setIk(bool v)
    {
        ikActive = v;
    }
    public void setToolPosition()
    {
        // Raises the current level's tool by one unit, then parents it to this character so it
        // follows from then on. Each call raises it again.
        lookobj[PlayerPrefs.GetInt("Level") - 1].position =
        new Vector3(lookobj[PlayerPrefs.GetInt("Level") - 1].position.x,
        lookobj[PlayerPrefs.GetInt("Level")-1].position.y+1,
        lookobj[PlayerPrefs.GetInt("Level") - 1].position.z);
        lookobj[PlayerPrefs.GetInt("Level") - 1].parent=gameObject.transform;

    }
    //callback for setting up animation IK(inverse kinematics)
    void OnAnimatorIK()
    {
        // Runs only when an Animator was found in Start; without one no IK is applied.
        if (animator)
        {
            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {
                // The activation button is hidden every IK pass while IK is on, so it stays hidden
                // until IK is turned off elsewhere.
                activebutton.SetActive(false);
                // Set the look target position, if one has been assigned
                if (lookobj != null)
                {
                    animator.SetLookAtWeight(1);
                    animator.SetLookAtPosition(lookobj[PlayerPrefs.GetInt("Level") - 1].position);
                }

                // Set the right hand target position and rotation, if one has been assigned
                if (lookobj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, lookobj[PlayerPrefs.GetInt("Level") - 1].position);
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, lookobj[PlayerPrefs.GetInt("Level") - 1].position);

                }

            }

            //if the IK is not active, set the position and rotation of the hand and head back to the original position
            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetIKRotation(AvatarIKGoal.RightHand, Quaternion.identity);
                animator.SetLookAtWeight(0);

            }
        }
    }
}
