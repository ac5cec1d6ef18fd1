using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Runs the level tutorials ("Level{id}Brief" before play, "Level{id}GamePlay" during it) from
	/// Resources/TutorialData. A tutorial is a list of steps: an Instruction step shows its text
	/// and takes every input until a tap; a Quest step lets play go on but accepts only its Event
	/// (such as "CubeDestroy3", a path of three cubes) and ends when that event is pushed. When the
	/// last step ends, the layer goes and the callback given to StartTutorial runs.
	/// </summary>
	public class TutorialManager
	{
		public const string RESOURCE_NAME = "TutorialData";

		public class TutorialStep
		{
			[XmlAttribute]
			public TutorialPhaseType Phase = TutorialPhaseType.Instruction;

			/// <summary>
			/// A LocalizationResources member name, or the text itself.
			/// </summary>
			[XmlAttribute]
			public string Text = "";

			/// <summary>
			/// The event a Quest step waits for.
			/// </summary>
			[XmlAttribute]
			public string Event = "";
		}

		public class Tutorial
		{
			[XmlAttribute]
			public string Id = "";

			public List<TutorialStep> Steps = new List<TutorialStep>();
		}

		public class TutorialData
		{
			public List<Tutorial> Tutorials = new List<Tutorial>();
		}

		/// <summary>
		/// Shows the tutorials again on levels already passed.
		/// </summary>
		public static bool IsAlwaysShow = false;

		private static TutorialManager instance;

		public static TutorialManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new TutorialManager();
				}
				return instance;
			}
		}

		private readonly TutorialData data;

		private Tutorial current;
		private int stepIndex;
		private Action onFinish;
		private GameObject layer;
		private GameObject scene;

		private TutorialManager()
		{
			TextAsset text = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
			data = text != null ? XML.DeserializeObject<TutorialData>(text.text) : new TutorialData();
		}

		public bool HasTutorial(int levelId)
		{
			return Find("Level" + levelId + "Brief") != null || Find("Level" + levelId + "GamePlay") != null;
		}

		/// <summary>
		/// False, and nothing started, when there is no tutorial of that id.
		/// </summary>
		public bool StartTutorial(string tutorialId, Action callback)
		{
			Tutorial tutorial = Find(tutorialId);
			if (tutorial == null || tutorial.Steps.Count == 0)
			{
				return false;
			}
			current = tutorial;
			stepIndex = 0;
			onFinish = callback;
			scene = SceneManager.inst != null ? SceneManager.inst.currentScene : null;
			if (layer == null && scene != null)
			{
				GameObject prefab = Resources.Load("Tutorial/TutorialLayer", typeof(GameObject)) as GameObject;
				layer = (GameObject)UnityEngine.Object.Instantiate(prefab);
				layer.transform.parent = scene.transform;
			}
			JuiceCubesAnalytic.GetInstance().StartTutorialStep(LevelNumber, stepIndex + 1);
			ShowStep();
			return true;
		}

		public bool IsOn()
		{
			return Running();
		}

		/// <summary>
		/// True when the tutorial took the input: an Instruction step takes all of it and moves on
		/// at a release, unless a popup (the fail confirmation when the time ran out) is open.
		/// </summary>
		public bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (!Running() || CurrentStep.Phase != TutorialPhaseType.Instruction || PopupManager.inst.AreActivePopups())
			{
				return false;
			}
			if (released)
			{
				NextStep();
			}
			return true;
		}

		/// <summary>
		/// Whether a move is allowed by the running tutorial of that id; any move is allowed
		/// when it is not running or its step asks for nothing.
		/// </summary>
		public bool IsInputValid(string tutorialId, string input)
		{
			if (!Running() || current.Id != tutorialId)
			{
				return true;
			}
			TutorialStep step = CurrentStep;
			bool valid = step.Phase != TutorialPhaseType.Instruction && (step.Event == "" || step.Event == input);
			if (!valid)
			{
				JuiceCubesAnalytic.GetInstance().CountInvalidLink(stepIndex + 1, LevelNumber);
			}
			return valid;
		}

		public void PushEvent(string tutorialId, string eventName)
		{
			if (Running() && current.Id == tutorialId && CurrentStep.Phase == TutorialPhaseType.Quest
				&& (CurrentStep.Event == "" || CurrentStep.Event == eventName))
			{
				NextStep();
			}
		}

		public void HideGuide()
		{
			SetGuideActive(false);
		}

		public void ShowGuide()
		{
			SetGuideActive(Running());
		}

		/// <summary>
		/// Whether a tutorial runs; one whose scene has been unloaded is dropped.
		/// </summary>
		private bool Running()
		{
			if (current != null && SceneManager.inst != null && scene != SceneManager.inst.currentScene)
			{
				current = null;
				onFinish = null;
			}
			return current != null;
		}

		private TutorialStep CurrentStep
		{
			get { return current.Steps[stepIndex]; }
		}

		/// <summary>
		/// The level of the running tutorial, from its id "Level{id}...".
		/// </summary>
		private int LevelNumber
		{
			get
			{
				string digits = "";
				for (int i = "Level".Length; i < current.Id.Length && char.IsDigit(current.Id[i]); i++)
				{
					digits += current.Id[i];
				}
				int level;
				return int.TryParse(digits, out level) ? level : 0;
			}
		}

		private Tutorial Find(string tutorialId)
		{
			return data.Tutorials.Find(t => t.Id == tutorialId);
		}

		private void NextStep()
		{
			JuiceCubesAnalytic.GetInstance().FinishTutorialStep(LevelNumber, stepIndex + 1);
			stepIndex++;
			if (stepIndex < current.Steps.Count)
			{
				JuiceCubesAnalytic.GetInstance().StartTutorialStep(LevelNumber, stepIndex + 1);
				ShowStep();
				return;
			}
			current = null;
			if (layer != null)
			{
				UnityEngine.Object.Destroy(layer);
				layer = null;
			}
			Action callback = onFinish;
			onFinish = null;
			if (callback != null)
			{
				callback();
			}
		}

		private void ShowStep()
		{
			if (layer == null)
			{
				return;
			}
			string text = CurrentStep.Text;
			FieldInfo field = typeof(LocalizationResources).GetField(text);
			if (field != null && field.FieldType == typeof(string) && Localization.res != null)
			{
				text = (string)field.GetValue(Localization.res);
			}
			Localization.setLocalizeText(layer.transform, "Text", text);
			SetGuideActive(true);
		}

		private void SetGuideActive(bool active)
		{
			if (layer != null)
			{
				layer.transform.Find("Guide").gameObject.SetActive(active);
			}
		}
	}
}
