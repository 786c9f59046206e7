using UnityEngine;
using System.Collections;

public class PlataformDownBehaviour : MonoBehaviour {

    private Animator animator;

     IEnumerator Die()
    {
        //esperar a animação acabar
        yield return new WaitForSeconds(1.5f);
        Destroy(this.gameObject);
    }
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        animator.SetInteger("Shake", 1);
        StartCoroutine(Die());
    }
}
