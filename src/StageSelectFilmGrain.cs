/*
 * Swaps a mesh material's texture among inspector-assigned grain textures at random every 50 to 90
 * ms. Start shows the first entry, so the array must hold at least one texture.
 */
using UnityEngine;

public class StageSelectFilmGrain : MonoBehaviour
{
	// NOTE markingと同じだからオープニングで使った素材コピーしてもいいかも
	public Texture[] GRAIN_TEXTURES; // 2015/10/28 for 5.2 setting by inspector

	private MeshRenderer meshRenderer;

	private int length;

	private float nextImageSwapTime;

	private float swapMs;

	// NOTE magic, too
	private const float SWAP_MIN_MS = 50.0f; // 3 frames
	private const float SWAP_MAX_MS = 90.0f; // 5 frames

	public void Awake()
	{
		renderer.sortingOrder = 82;
	}

	public void Start()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.material.mainTexture = GRAIN_TEXTURES[0];
		length = GRAIN_TEXTURES.Length;
	}

	public void Update()
	{
		swapMs += SceneManager.DtMs;
		if (swapMs > nextImageSwapTime) {
			// The integer Random.Range excludes its upper bound, so index runs from 0 to length-1.
			// The same texture can come up twice in a row.
			var index = Random.Range(0, length);
			meshRenderer.material.mainTexture = GRAIN_TEXTURES[index];
			nextImageSwapTime = Random.Range(SWAP_MIN_MS, SWAP_MAX_MS);
			swapMs = 0.0f;
		}
	}
}
