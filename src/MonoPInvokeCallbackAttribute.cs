/*
 * Attribute whose constructor takes a type and stores nothing from it.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute(Type type) {
	}
}
