/*
 * Marker attribute with no members, usable only on properties.
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
