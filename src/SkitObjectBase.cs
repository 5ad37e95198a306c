/*
 * Common MonoBehaviour base for stage objects; it implements SkitObjectInterface and adds no
 * members.
 */
using UnityEngine;

public class SkitObjectBase : MonoBehaviour, SkitObjectInterface
{

}
