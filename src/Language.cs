/*
 * Declares the Language enum with English and Russian values.
 */
using UnityEngine;

public enum Language {English, Russian};
