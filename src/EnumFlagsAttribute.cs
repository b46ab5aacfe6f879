/*
 * Marker PropertyAttribute for enums or fields, holding no data or logic.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
public sealed class EnumFlagsAttribute : PropertyAttribute
{
}
