/*
 * An empty PropertyAttribute subclass that carries no data, only its type.
 */
using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{
}
