/*
 * Serializable holder for one texture, editable in the Unity inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FakeQuizAnswerPicture
{
	public Texture picture;
	public FakeQuizAnswerPicture()
	{
	}
}
