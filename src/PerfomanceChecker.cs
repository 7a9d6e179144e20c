/*
 * Lowers physics update cost when the frame rate stays low. Start moves the object to the scene
 * root, sets the target frame rate to 200, and restores and applies the saved grade. It then
 * counts frames over ten-second windows; a slow window raises the grade, saves it to PlayerPrefs
 * and reapplies it.
 */
using UnityEngine;
using System.Collections;

public class PerfomanceChecker : MonoBehaviour {

	static PerfomanceChecker instance;
	public static PerfomanceChecker Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<PerfomanceChecker>();
				
				if (instance == null)
				{
					instance = new GameObject("PerfomanceChecker", typeof(PerfomanceChecker)).GetComponent<PerfomanceChecker>();
				}
			}
			
			return instance;
		}
	}
	
	void Start()
	{
		transform.parent = null;
		
		Application.targetFrameRate = 200;
		
		perfomanceGrade = PlayerPrefs.GetInt ("PerfomanceGrade", 0);
		UpdatePerfomanceGrade ();
		
		StartCoroutine (CheckPerfomanceGrade ());
	}

	IEnumerator CheckPerfomanceGrade()
	{
		yield return new WaitForSeconds (3f);

		float frames = Time.frameCount;

		// Starting 10000 frames back makes the first window's count at least 10000, so the first
		// check never raises the grade.
		float lastFramesCount = Time.frameCount - 10000;


		while (true)
		{
			frames = Time.frameCount;

			// Fewer than 290 frames in ten seconds means fewer than about 29 frames per second.
			if (frames - lastFramesCount < 290)
            {
                Debug.Log((frames - lastFramesCount) + " frames per 10 seconds");
                perfomanceGrade++;

				PlayerPrefs.SetInt ("PerfomanceGrade", perfomanceGrade);
				UpdatePerfomanceGrade ();

				yield return new WaitForSeconds (3f);
			}

			lastFramesCount = Time.frameCount;
			yield return new WaitForSeconds (10f);
		}
	}

	[SerializeField]
	int perfomanceGrade;
	
	void UpdatePerfomanceGrade()
	{
		// Cases run in order, so the highest matching grade wins: grade 0 gives a 0.02 s fixed
		// step, and grade 1 or higher gives 0.03 s.
		for (int i=0; i<= perfomanceGrade; i++)
		{
			switch (i)
			{
			case 0:
				Time.fixedDeltaTime = 0.02f;
				break;
			case 1:
				Time.fixedDeltaTime = 0.03f;
				break;
			}
		}
	}

	public static int PerfomanceGrade
	{
		get
		{
			return Instance.perfomanceGrade;
		}
	}

	public bool isLowFps;
	public bool isVeryLowFps;
}
