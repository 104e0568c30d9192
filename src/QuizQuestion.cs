/*
 * Serializable record pairing a picture and a text with a points value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class QuizQuestion
{
	public Texture picture;
	public string text;
	public int points;
	public QuizQuestion()
	{
	}
}
