/*
 * Each enable puts it at the player's position; then it moves along world +z at speed units a
 * second.
 */
using UnityEngine;

public class InvisiblePlayerForGameOver : MonoBehaviour
{

    public float speed;

	void OnEnable()
	{
        transform.position = G.V.ExitMan.transform.position;
	}

	void Update()
	{
        transform.position += Vector3.forward * speed * Time.deltaTime;
	}
}
