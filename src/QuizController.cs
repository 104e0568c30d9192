/*
 * Serializable data with a title, a current question number and a question count; it holds no
 * logic.
 */
using System;
using UnityEngine;

[System.Serializable]
public class QuizController
{
	public string title;
	public int currentQuestion;
	public int quizQuestions;
	public QuizController()
	{
	}
}
