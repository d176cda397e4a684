using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests
{
	// the one test double: a script that notes each message it gets
	class Recorder : MonoBehaviour
	{
		public List<string> log = new List<string>();

		void Awake() { log.Add("Awake"); }
		void OnEnable() { log.Add("OnEnable"); }
		void Start() { log.Add("Start"); StartCoroutine(Routine()); }
		void Update() { log.Add("Update"); }
		void LateUpdate() { log.Add("LateUpdate"); }
		void PlayPressed() { log.Add("PlayPressed"); }

		IEnumerator Routine()
		{
			log.Add("Routine");
			yield return new WaitForSeconds(0.1f);
			log.Add("Waited");
		}
	}

	[Fact]
	public void ScriptRunsInUnitysOrder()
	{
		Host.Reset();
		Recorder script = null;
		Host.Build(() => script = new GameObject("script").AddComponent<Recorder>());
		Assert.Equal(new[] { "Awake", "OnEnable" }, script.log);

		Host.Frame(0.05f);
		Host.Frame(0.05f);
		Host.Frame(0.05f);

		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Routine", "Update", "LateUpdate", "Update", "LateUpdate", "Update", "Waited", "LateUpdate" }, script.log);
	}

	[Fact]
	public void CollidersMovedIntoEachOtherReachTriggerEvent()
	{
		Host.Reset();
		TriggerEvent bird = null;
		BoxCollider pillar = null;
		Host.Build(() =>
		{
			GameObject b = new GameObject("bird");
			b.AddComponent<BoxCollider>().isTrigger = true;
			bird = b.AddComponent<TriggerEvent>();
			pillar = new GameObject("pillar").AddComponent<BoxCollider>();
			pillar.transform.position = new Vector3(5f, 0f, 0f);
		});
		Collider entered = null;
		bird.TriggerEnterEvent += c => entered = c;
		Host.Frame(0.02f);
		Assert.Null(entered);

		pillar.transform.position = new Vector3(0.5f, 0f, 0f);
		Host.Frame(0.02f);

		Assert.Same(pillar, entered);
	}

	[Fact]
	public void FingerOnButtonReachesItsMethodThroughButtonUIManager()
	{
		Host.Reset();
		Recorder menu = null;
		Host.Build(() =>
		{
			Camera camera = new GameObject("camera").AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 480f;
			camera.transform.position = new Vector3(0f, 0f, -10f);
			int layer = LayerMask.NameToLayer("GUI");
			ButtonUIManager manager = new GameObject("buttons").AddComponent<ButtonUIManager>();
			manager.cameras = new[] { camera };
			manager.cullingMask = 1 << layer;
			GameObject play = new GameObject("Play");
			play.layer = layer;
			play.transform.position = new Vector3(100f, -200f, 0f);
			play.AddComponent<BoxCollider>().size = new Vector3(120f, 60f, 1f);
			ButtonUI button = play.AddComponent<ButtonUI>();
			button.materialStates = new Material[0];
			button.scriptWithMethodToInvoke = menu = new GameObject("menu").AddComponent<Recorder>();
		});

		Host.FingerDown(0, 420f, 280f);
		Host.Frame(0.02f);
		Assert.DoesNotContain("PlayPressed", menu.log);
		Host.FingerUp(0);
		Host.Frame(0.02f);

		Assert.Contains("PlayPressed", menu.log);
	}
}
