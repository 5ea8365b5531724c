/*
 * Defines an empty component with no behaviour in Awake or Update.
 */
using UnityEngine;

public class cambioA2 : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Update()
	{
	}
}
