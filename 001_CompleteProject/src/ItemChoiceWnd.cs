/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemChoiceWnd : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	}
}
