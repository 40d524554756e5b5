/*
 * Declares an empty component class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadNames : MonoBehaviour
{
}
