using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    private Animator animator;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
       
	}
	
	// Update is called once per frame
	void Update () {

        float verticalAxis = Input.GetAxis("Vertical");
        float horizontalAxis = Input.GetAxis("Horizontal");

        if (verticalAxis > 0)
            animator.SetInteger("Walk", 0);

        if (verticalAxis < 0)
            animator.SetInteger("Walk", 1);

	}
}
