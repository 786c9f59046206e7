/*
 * Shows SpriteSleep at start and switches to SpriteGetUp when GetUp is called; GetUp relies on
 * Start having already cached the renderer.
 */
using UnityEngine;

public class CheckpointBehaviour : MonoBehaviour
{
    public Sprite SpriteSleep;
    public Sprite SpriteGetUp;

    private SpriteRenderer renderer;

	// Use this for initialization
	void Start () {
        renderer = GetComponent<SpriteRenderer>();
        renderer.sprite = SpriteSleep;
	}
	
	public void GetUp () {
		renderer.sprite = SpriteGetUp;
	}
}
