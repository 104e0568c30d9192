/*
 * Serializable holder for one string, editable in the Unity inspector.
 */
using System;

[System.Serializable]
public class FakeQuizAnswerText
{
	public string text;
	public FakeQuizAnswerText()
	{
	}
}
