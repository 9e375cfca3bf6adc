/*
 * Provides a logging entry point whose Log method discards its argument.
 */
using UnityEngine;

public class EditorLogger {
	public static bool isHTML = true;
	public static void Log(object log){
	}
}
