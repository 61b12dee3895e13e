/*
 * Runs a paged task book in which each task's reward picture sharpens from pixelization 51 down to
 * 1 as the player puts on more of that task's dresses, and pages of tasks not yet launched are
 * covered by chain images. Progress is kept in PlayerPrefs ("numTask", "page", "pixel" and each
 * task's key1/key2 flags) and read back in Init. Dressed and Undressed start coroutines that
 * update nowDressed, turn to the current task's page through OpenPage and TurnThePage, and animate
 * the pixelizer. When every dress is on, the task completes with a shine, a reward popup and a
 * move to the next task. OpenPage and TurnThePage share currPage, prevPage, caseNum, animDirection
 * and turningPage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tasker : MonoSingleton<Tasker> {

	public List<Task> tasks;
	private int currPage;
	/// <summary>
	/// Dresses of the current task that are on; their count against the task's dress count sets the
	/// pixelization, and the list is cleared when the task completes.
	/// </summary>
	private List<Dress> nowDressed = new List<Dress>();
	/// <summary>
	/// Index of the task being worked on, which can differ from currPage, the page being shown.
	/// </summary>
	private int currTask = 1;
	private List<bool> states = new List<bool>();
	/// <summary>
	/// 1 when turning to a higher page and -1 to a lower one; TurnThePage combines it with page
	/// parity to pick the back and forward chains.
	/// </summary>
	private int animDirection = 1;
	
	public Image pixelizedImage;
	public Image nonPixelizedImage;
	public Image chains1Image;
	public Image chains2Image;
	public ImagePixelizer pixelizer;
	/// <summary>
	/// Set by OpenPage for TurnThePage: 1 when the target is the current task's page, so the top
	/// image drains away, and 2 otherwise, so it fills over.
	/// </summary>
	private int caseNum;
	private int prevPage;

	public RectTransform btnLeft;
	public RectTransform btnRight;

	public AudioClip click;

	public GameObject plus100;

	public List<Sprite> sprites;

	public Text lblBackNum;
	public List<GameObject> hideWhenBackLocked;

	public AnimationCurve unlockCurveScale;
	public AnimationCurve unlockCurvePos;

	/// <summary>
	/// True from OpenPage until TurnThePage ends; Forward and Backward return early while it is
	/// set.
	/// </summary>
	private bool turningPage = false;

	public RectTransform shine;
	public AudioClip shineSound;
	public AudioClip pixelizeSound;
	public AudioClip unpixelizeSound;

	protected override void Init() {
		base.Init();

		// "numTask" holds the finished task's index (see DressedCoroutine), so 1 is added back. The
		// result is clamped to 1..tasks.Count - 1. With 5 tasks and a saved 7, currTask becomes 4.
		currTask = 1 + PlayerPrefs.GetInt("numTask", 0);
		if (currTask < 1) currTask = 1;
		if (currTask > tasks.Count - 1) currTask = tasks.Count - 1;
		// Every task before the current one gets both key1 and key2 set, so CheckTask below treats
		// it as finished.
		for (int i = 0; i < currTask; i++) {
			string launchedKey = tasks[i].key1;
			string finishedKey = tasks[i].key2;
			PlayerPrefs.SetInt(launchedKey, 1);
			PlayerPrefs.SetInt(finishedKey, 1);
		}

		string currentLaunchedKey = tasks[currTask].key1;
		string currentFinishedKey = tasks[currTask].key2;
		if (PlayerPrefs.GetInt(currentLaunchedKey, 0) == 1) {
			PlayerPrefs.SetInt(currentLaunchedKey, 1);
		}
		// The current task's key2 is cleared, so it reads as unfinished.
		PlayerPrefs.SetInt(currentFinishedKey, 0);

		currPage = PlayerPrefs.GetInt("page", 0);
		// The saved value reaches the pixelizer only when currPage is currTask, just below.
		// CheckTask further down resets every task's pixelization to 1 or 51.
		tasks[currPage].pixelization = PlayerPrefs.GetInt("pixel", 1);
		CheckChains();

		if (currPage == currTask) {
			pixelizedImage.sprite = tasks[currPage].reward;
			pixelizer.pixelation = tasks[currPage].pixelization;
			pixelizedImage.fillAmount = 1;
			nonPixelizedImage.enabled = false;
		} else {
			nonPixelizedImage.sprite = tasks[currPage].reward;
			nonPixelizedImage.fillAmount = 1;
			pixelizedImage.enabled = false;
			pixelizer.pixelation = 1;
		}

		PlayerPrefs.SetInt ("task0opened", 1);

		for (int i = 0; i < tasks.Count; i++) {
			if (tasks[i].taskName == string.Empty)
				tasks[i].taskName = "task" + i;
			CheckTask (tasks [i]);
		}
		FitImages ();
		FitChains();

		// The total shown is tasks.Count - 1, so with 6 tasks page 0 reads "1/5".
		lblBackNum.text = (currPage + 1) + "/" + (tasks.Count - 1);
		// init true makes the button coroutines jump straight to their end positions.
		HideOrShowLeftRight(currPage, true);
	}

	private void CheckChains() {
		Image backChains = chains1Image;
		Image forwChains = chains2Image;
		// The two chain images alternate by page parity: chainsImage1 is the back chain on even
		// pages and chains2Image on odd ones.
		if (currPage % 2 == 1) {
			backChains = chains2Image;
			forwChains = chains1Image;
		}
		// The back chain fully covers a page until its task is launched; the forward chain is
		// always hidden once a turn has settled.
		if (tasks[currPage].launched) {
			backChains.fillAmount = 0;
			backChains.gameObject.SetActive(false);
		} else {
			backChains.fillAmount = 1;
			backChains.gameObject.SetActive(true);
		}
		forwChains.fillAmount = 0;
		forwChains.gameObject.SetActive(false);
	}

	private void FitImages() {
		int height = Screen.height;
		int width = Screen.width;
		float ratio = 1f * height / width;
		float limit1 = 16f / 9;
		float limit2 = 4f/3;
		// f is 0 at a 16:9 height-to-width ratio and 1 at 4:3, giving pads (0, 22) and (128, 74).
		// A 1080x1920 portrait screen gets sizeDelta y 22 and anchoredPosition y -11; a 4:3 screen
		// gets 202 and 27.
		float f = (limit1 - ratio) / (limit1 - limit2);
		Vector2 imagePad = new Vector2(128, 74) * f + (1 - f) * new Vector2(0, 22);
		// On screens taller than 16:9, f turns negative, so x clamps to 0 and y falls toward 0 as
		// well.
		if (imagePad.x < 0) imagePad.x = 0;
		if (imagePad.y < 0) imagePad.y = 0;
		RectTransform rt = pixelizedImage.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(0, imagePad.x + imagePad.y);
		rt.anchoredPosition = new Vector2(0, (imagePad.x - imagePad.y) / 2);

		rt = nonPixelizedImage.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(0, imagePad.x + imagePad.y);
		rt.anchoredPosition = new Vector2(0, (imagePad.x - imagePad.y) / 2);
	}

	/// <summary>
	/// Gives both chain images the same size and offset as FitImages, which also puts back the
	/// position moved by UnlockBackCoroutine.
	/// </summary>
	private void FitChains() {
		int height = Screen.height;
		int width = Screen.width;
		float ratio = 1f * height / width;
		float limit1 = 16f / 9;
		float limit2 = 4f/3;
		float f = (limit1 - ratio) / (limit1 - limit2);
		Vector2 imagePad = new Vector2(128, 74) * f + (1 - f) * new Vector2(0, 22);
		if (imagePad.x < 0) imagePad.x = 0;
		if (imagePad.y < 0) imagePad.y = 0;
		RectTransform rt = chains1Image.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(0, imagePad.x + imagePad.y);
		rt.anchoredPosition = new Vector2(0, (imagePad.x - imagePad.y) / 2);

		rt = chains2Image.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(0, imagePad.x + imagePad.y);
		rt.anchoredPosition = new Vector2(0, (imagePad.x - imagePad.y) / 2);
	}

	private void CheckTask(Task task) {
		// key2 set means finished and sharp (1); key1 alone means launched but unfinished; neither
		// means locked. Both unfinished states start at 51, the most pixelated level.
		if (PlayerPrefs.GetInt(task.key2, 0) == 1){
			task.opened = true;
			task.launched = true;
			task.pixelization = 1;
		} else if (PlayerPrefs.GetInt(task.key1, 0) == 1) {
			task.opened = false;
			task.launched = true;
			task.pixelization = 51;
		} else {
			task.opened = false;
			task.launched = false;
			task.pixelization = 51;
		}
	}

	/// <summary>
	/// Counts each passed dress that belongs to the current task and sets the level without
	/// animating. With 4 task dresses and 1 match, 50 * 0.75 + 1 gives 38; no matches give 51, and
	/// all give 1.
	/// </summary>
	public void ApplyDresses(IEnumerable<Dress> dresses) {
		Task currentTask = this.tasks[currTask];
		foreach (Dress dress in dresses) {
			if (currentTask.dresses.Contains(dress)) {
				nowDressed.Add(dress);
			}
		}
		if (currentTask.dresses.Count > 0) {
			currentTask.pixelization = (int)(50 * (1 - (float)nowDressed.Count / currentTask.dresses.Count)) + 1;
		} else {
			currentTask.pixelization = 1;
		}
	}

	public void Dressed(Dress dress) {
		StopCoroutine("DressedCoroutine");
		StartCoroutine(DressedCoroutine(dress));
	}

	public IEnumerator DressedCoroutine(Dress dress) {
		// A dress already counted, or a task already opened, changes nothing.
		if (nowDressed.Contains(dress)) yield break;
		Task currentTask = tasks[currTask];
		if (currentTask.opened) yield break;
		if (currentTask.dresses.Contains(dress)) {
			//обновить задание и сохранить в плееров префс
			bool justLaunched = false;
			// The first counted dress launches the task: key1 is saved now, while the launched
			// flag and the chain unlock wait until the page is shown.
			if (nowDressed.Count == 0) {
				PlayerPrefs.SetInt(currentTask.key1, 1); 
				justLaunched = true;
			}

			// Uses the count before this dress is added: with 4 dresses and 1 already on, it is
			// 38, and the target computed below becomes 26.
			int startPixelize = 51;
			if (currentTask.dresses.Count > 0) {
				startPixelize = (int)(50 * (1 - (float)nowDressed.Count / currentTask.dresses.Count)) + 1;
			} else {
				startPixelize = 1;
			}
			currentTask.pixelization = startPixelize;

			// Counted before the waits below, so a Dressed or Undressed in the meantime sees it.
			nowDressed.Add(dress);

			yield return new WaitForSeconds(0.5f);
			Duck.Instance().ShowThink(false);
			Duck.Instance().HappyJump();

			// When another page is shown, the book first turns to the current task so the change
			// can be seen.
			if (currPage != currTask) {
				yield return new WaitForSeconds(0.5f);
				yield return OpenPage(currTask, !justLaunched);
			}

			if (justLaunched) {
				currentTask.launched = true;
				yield return UnlockBackCoroutine();
			}

			if (currentTask.dresses.Count > 0) {
				currentTask.pixelization = (int)(50 * (1 - (float)nowDressed.Count / currentTask.dresses.Count)) + 1;
			} else {
				currentTask.pixelization = 1;
			}
			// Saved so Init can restore this level when the game restarts on this page.
			PlayerPrefs.SetInt("pixel", currentTask.pixelization);


			yield return new WaitForSeconds(0.5f);
			yield return PixelizeCoroutine(startPixelize, currentTask.pixelization);

			if (justLaunched) {
				GameAction.TriggerAction(GameAction.Type.taskLaunched, currentTask);
			}
			if (nowDressed.Count == currentTask.dresses.Count) {
				// Forbid answers false to every query; it stays registered until the reward popup
				// closes and onTaskComplete has run.
				GameAction.AddChecker(Forbid);
				// Opened before the waits, so another dress's count still waiting ends the task
				// no second time.
				currentTask.opened = true;
				nowDressed.Clear();

				yield return new WaitForSeconds(0.5f);
				yield return Shine();
				yield return new WaitForSeconds(0.5f);

				bool waiting = true; //ждать нажатия окошка

				Popup.Instance().SetCallbacks(
					delegate(){ 
						AudioPlayer.Instance().Play(click, false, true);
						GameController.Instance().AddMoney(100); 
						waiting = false; 
					}, null);
				Popup.Instance().ShowAnimated(sprites);

				// Polls each frame until the popup callback, which also plays the click and adds
				// 100 money, clears waiting.
				while (waiting) {
					yield return null;
				}
				Popup.Instance().HideAnimated();

				yield return new WaitForSeconds(0.7f);

				if (currentTask.onTaskComplete != null) {
					currentTask.onTaskComplete.Invoke();
				}
				GameAction.RemoveChecker(Forbid);

				PlayerPrefs.SetInt(currentTask.key2, 1);

				// On the last task, currTask stays where it is and allTasksFinished is raised with
				// the task count.
				if (currTask < tasks.Count - 1) {
					currTask++;
					PlayerPrefs.SetInt("numTask", currTask - 1);
					GameAction.TriggerAction(GameAction.Type.taskFinished, currentTask.taskName);
				} else {
					GameAction.TriggerAction(GameAction.Type.taskFinished, currentTask.taskName);
					GameAction.TriggerAction(GameAction.Type.allTasksFinished, tasks.Count);
				}
			}
		}
		yield return null;
	}

	public void Unlock() {
		StartCoroutine(UnlockBackCoroutine());
	}


	public void Lock() {
		FitChains();
	}

	/// <summary>
	/// Lifts the shown page's back chain over one second of timer: its height scale follows
	/// unlockCurveScale and its y offset is 2000 times unlockCurvePos. The chain is then hidden,
	/// and FitChains restores its size and position.
	/// </summary>
	private IEnumerator UnlockBackCoroutine() {
		Image backChains = chains1Image;
		Image forwChains = chains2Image;
		if (currPage % 2 == 1) {
			backChains = chains2Image;
			forwChains = chains1Image;
		}
		RectTransform rt = backChains.transform as RectTransform;
		Vector2 pos = rt.anchoredPosition;
		float timer = 0;

		while (timer < 1) {
			timer += Time.deltaTime;
			if (timer > 1) timer = 1;
			float scale = unlockCurveScale.Evaluate(timer);
			float posChange = unlockCurvePos.Evaluate(timer);
			rt.localScale = new Vector3(1, scale, 1);
			rt.anchoredPosition = pos + new Vector2(0, 2000 * posChange);
			yield return null;
		}
		backChains.gameObject.SetActive(false);

		FitChains();
	}

	private bool Forbid(GameAction.Type t, List<System.Object> prms) {
		return false;
	}

	public void IsHappyJump(Dress dress) {
		Task currentTask = tasks[currTask];
		if (currentTask.opened) return;
		if (currentTask.dresses.Contains(dress)) {
			// Invoke by name runs HappyJump half a second later, the same delay DressedCoroutine
			// uses before its jump.
			Invoke("HappyJump", 0.5f);
		}
	}

	private void HappyJump() {
		Duck.Instance().ShowThink(false);
		Duck.Instance().HappyJump();
	}

	public void Undressed(Dress dress) {
		StopCoroutine("UndressedCoroutine");
		StartCoroutine(UndressedCoroutine(dress));
	}

	public IEnumerator UndressedCoroutine(Dress dress) {
		// Only a dress counted in nowDressed can be taken off.
		if (!nowDressed.Contains(dress)) yield break;
		Task currentTask = tasks[currTask];
		if (currentTask.opened) yield break;
		if(currentTask.dresses.Contains(dress)) {
			// Uses the count before removal: with 4 dresses and 2 on, taking one off moves the
			// level from 26 to 38.
			int startPixelize = 51;
			if (currentTask.dresses.Count > 0) {
				startPixelize = (int)(50 * (1 - (float)nowDressed.Count / currentTask.dresses.Count)) + 1;
			} else {
				startPixelize = 1;
			}
			currentTask.pixelization = startPixelize;

			nowDressed.Remove(dress);

			// Only the shown page animates and saves "pixel"; from another page, only the pixelize
			// sound plays.
			if (currPage == currTask) {
				if (currentTask.dresses.Count > 0) {
					currentTask.pixelization = (int)(50 * (1 - (float)nowDressed.Count / currentTask.dresses.Count)) + 1;
				} else {
					currentTask.pixelization = 1;
				}
				PlayerPrefs.SetInt("pixel", currentTask.pixelization);
				yield return PixelizeCoroutine(startPixelize, currentTask.pixelization);
			} else {
				AudioPlayer.Instance().Play(pixelizeSound);
			}
		}
		yield return null;
	}
		
	public Task GetCurrentTask() {
		return tasks[currTask];
	}

	public int GetCurrentTaskNum() {
		return currTask;
	}


	/// <summary>
	/// Sweeps the shine from y -1920 to past 1920 at 3840 units per second, which takes about one
	/// second.
	/// </summary>
	private IEnumerator Shine() {
		AudioPlayer.Instance().Play(shineSound);
		Vector2 pos = shine.anchoredPosition;
		pos.y = -1920;
		shine.anchoredPosition = pos;
		yield return null;
		while (pos.y < 1920) {
			pos.y += 3840 * Time.deltaTime;
			shine.anchoredPosition = pos;
			yield return null;
		}
	}

	/// <summary>
	/// Moves pixelizer.pixelation 20 levels per second toward the target, so 51 to 38 takes about
	/// 0.65 s. A falling level plays unpixelizeSound and a rising one plays pixelizeSound.
	/// </summary>
	private IEnumerator PixelizeCoroutine(int startPixelize, int targetpixelize) {
		if (startPixelize == targetpixelize) yield break;
		if (targetpixelize < 1) targetpixelize = 1;

		if (startPixelize > targetpixelize) {
			AudioPlayer.Instance().Play(unpixelizeSound);
		} else {
			AudioPlayer.Instance().Play(pixelizeSound);
		}

		pixelizer.pixelation = startPixelize;
		float pixelize = pixelizer.pixelation;

		float speed = 20 * (targetpixelize - pixelize) / Mathf.Abs(targetpixelize - pixelize);

		while ((int)pixelize != targetpixelize) {
			float delta = speed * Time.deltaTime;
			// A step is cut to the target when it would land farther away, so the int cast
			// eventually equals the target and the loop ends.
			if (Mathf.Abs(pixelize - targetpixelize) < Mathf.Abs(pixelize + delta - targetpixelize) || Mathf.Abs(pixelize - targetpixelize) < delta) {
				pixelize = targetpixelize;
			} else {
				pixelize += delta;
			}
			pixelizer.pixelation = (int)pixelize;
			yield return null;
		}

		yield return new WaitForSeconds(0.2f);

		// Equal levels have already returned, so this runs only when the level rose.
		if (startPixelize <= targetpixelize) {
			Bearm.Instance().Do();
		}
	}

	public void OpenP(int p) {
		StartCoroutine(OpenPage(p, true));
	}

	private IEnumerator OpenPage(int p, bool check = true) {
		// Does nothing for the page already shown or for an index outside tasks.
		if (p == currPage) yield break;
		if (p < 0 || p >= tasks.Count) yield break;

		PlayerPrefs.SetInt("page", p);

		lblBackNum.text = (p + 1) + "/" + (tasks.Count - 1);

		nonPixelizedImage.enabled = true;
		pixelizedImage.enabled = true;
		if (p > currPage) animDirection = 1;
		else animDirection = -1;
		// In case 1 the new reward goes to the pixelized image at its level, and the old reward
		// fills the non-pixelized image, which will be drained. In case 2 the old reward goes to
		// the pixelized image and the new one waits at fill 0, to be filled.
		if (p == currTask) {
			caseNum = 1;
			pixelizedImage.sprite = tasks[p].reward;
			pixelizer.pixelation = tasks[p].pixelization;
			nonPixelizedImage.sprite = tasks[currPage].reward;
			nonPixelizedImage.fillAmount = 1;
			if (p > currPage) {
				nonPixelizedImage.fillClockwise = true;
			} else {
				nonPixelizedImage.fillClockwise = false;
			}
		} else {
			caseNum = 2;
			pixelizedImage.sprite = tasks[currPage].reward;
			pixelizer.pixelation = tasks[currPage].pixelization;
			nonPixelizedImage.sprite = tasks[p].reward;
			nonPixelizedImage.fillAmount = 0;
			if (p > currPage) {
				nonPixelizedImage.fillClockwise = false;
			} else {
				nonPixelizedImage.fillClockwise = true;
			}
		}

		// currPage changes before the animation, so the buttons and CheckChains already work from
		// the new page.
		prevPage = currPage;
		currPage = p;

		turningPage = true;

		HideOrShowLeftRight(prevPage);

		yield return TurnThePage(check);
	}

	/// <summary>
	/// Started by name so each Show/Hide pair can stop its opposite with StopCoroutine. The right
	/// button hides when currPage + 2 &gt;= tasks.Count, so with 6 tasks it hides from page 4.
	/// </summary>
	private void HideOrShowLeftRight(int prevPage, bool init = false) {
		if (currPage - 1 < 0) {
			StartCoroutine("HideBtnLeft", init);
		} else {
			StartCoroutine("ShowBtnLeft", init);
		}

		if (currPage + 2 >= tasks.Count) {
			StartCoroutine("HideBtnRight", init);
		} else {
			StartCoroutine("ShowBtnRight", init);
		}
	}

	private IEnumerator TurnThePage(bool check) {
		Image backChains = chains1Image;
		Image forwChains = chains2Image;
		// Moving forward onto an odd page, or backward onto an even one, makes chains2Image the
		// back chain.
		if (currPage % 2 == (animDirection == 1 ? 1 : 0)) {
			backChains = chains2Image;
			forwChains = chains1Image;
		}
		backChains.fillClockwise = false;
		forwChains.fillClockwise = true;

		// A forward turn sets backChains' visibility and a backward turn sets forwChains', shown
		// only if the new page's task is not launched.
		if (tasks[currPage].launched) {
			if (animDirection == 1) {
				backChains.gameObject.SetActive(false);
			} else {
				forwChains.gameObject.SetActive(false);
			}
		} else {
			if (animDirection == 1) backChains.gameObject.SetActive(true);
			else forwChains.gameObject.SetActive(true);
		}

		float fillAmount = nonPixelizedImage.fillAmount;
		if (caseNum == 2) {
			// Fill moves 2 per second, so a turn takes about half a second; the chain fills follow
			// it, one rising as the other falls.
			while (fillAmount < 1) {
				fillAmount += 2 * Time.deltaTime;
				if (fillAmount > 1) fillAmount = 1;
				nonPixelizedImage.fillAmount = fillAmount;
				if (animDirection == 1) {
					backChains.fillAmount = fillAmount;
					forwChains.fillAmount = 1 - fillAmount;
				} else {
					backChains.fillAmount = 1 - fillAmount;
					forwChains.fillAmount = fillAmount;
				}
				yield return null;
			}
		} else if (caseNum == 1) {
			while (fillAmount > 0) {
				fillAmount -= 2 * Time.deltaTime;
				if (fillAmount < 0) fillAmount = 0;
				nonPixelizedImage.fillAmount = fillAmount;
				if (animDirection == 1) {
					backChains.fillAmount = 1 - fillAmount;
					forwChains.fillAmount = fillAmount;
				} else {
					backChains.fillAmount = fillAmount;
					forwChains.fillAmount = 1 - fillAmount;
				}
				yield return null;
			}
		}
		// Case 1 ends with the non-pixelized image at fill 0, and case 2 with it full, so the
		// image no longer seen is disabled.
		if (caseNum == 1) nonPixelizedImage.enabled = false;
		if (caseNum == 2) pixelizedImage.enabled = false;
		turningPage = false;

		CheckChains();
	}

	public void Forward() {
		// Refused while GameAction does not allow leafMenu, during a turn, or on the last index.
		if (!GameAction.Allowed(GameAction.Type.leafMenu, null)) return;
		if (turningPage) return;
		if (currPage + 1 >= tasks.Count) return;
		AudioPlayer.Instance().Play(click, false, true);

		StartCoroutine(OpenPage(currPage + 1));
	}

	public void Backward() {
		if (!GameAction.Allowed(GameAction.Type.leafMenu, null)) return;
		if (turningPage) return;
		if (currPage <= 0) return;
		AudioPlayer.Instance().Play(click, false, true);
		StartCoroutine(OpenPage(currPage - 1));
	}

	private IEnumerator HideBtnLeft(bool init = false) {
		StopCoroutine("ShowBtnLeft");
		// Buttons move 160 units per second. Left sits at 38 shown and -40 hidden, right at -38
		// and 40. The final assignment snaps to the target, and with init true it is the only
		// step.
		Vector2 pos = btnLeft.anchoredPosition;
		float targetPos = -40;
		while (!init && pos.x > targetPos) {
			pos.x -= 4 * 40 * Time.deltaTime;
			btnLeft.anchoredPosition = pos;
			yield return null;
		}
		pos.x = targetPos;
		btnLeft.anchoredPosition = pos;
	}

	private IEnumerator ShowBtnLeft(bool init = false) {
		StopCoroutine("HideBtnLeft");
		Vector2 pos = btnLeft.anchoredPosition;
		float targetPos = 38;
		while (!init && pos.x < targetPos) {
			pos.x += 4 * 40 * Time.deltaTime;
			if (pos.x > targetPos) pos.x = targetPos;
			btnLeft.anchoredPosition = pos;
			yield return null;
		}
		pos.x = targetPos;
		btnLeft.anchoredPosition = pos;
	}

	private IEnumerator HideBtnRight(bool init = false) {
		StopCoroutine("ShowBtnRight");
		Vector2 pos = btnRight.anchoredPosition;
		float targetPos = 40;
		while (!init && pos.x < targetPos) {
			pos.x += 4 * 40 * Time.deltaTime;
			btnRight.anchoredPosition = pos;
			yield return null;
		}
		pos.x = targetPos;
		btnRight.anchoredPosition = pos;
	}

	private IEnumerator ShowBtnRight(bool init = false) {
		StopCoroutine("HideBtnRight");
		Vector2 pos = btnRight.anchoredPosition;
		float targetPos = -38;
		while (!init && pos.x > targetPos) {
			pos.x -= 4 * 40 * Time.deltaTime;
			if (pos.x < targetPos) pos.x = targetPos;
			btnRight.anchoredPosition = pos;
			yield return null;
		}
		pos.x = targetPos;
		btnRight.anchoredPosition = pos;
	}

	/// <summary>
	/// Returns the icon of the first task in list order whose dresses include this one, or null if
	/// none does.
	/// </summary>
	public Sprite GetDiaryTaskIcon(Dress dress) {
		for (int i = 0; i < tasks.Count; i++) {
			for (int j = 0; j < tasks[i].dresses.Count; j++) {
				if (tasks[i].dresses[j] == dress) {
					return tasks[i].diaryTaskIcon;
				}
			}
		}
		return null;
	}

	public bool IsDressForCurrentTak(Dress dress) {
		Task currentTask = tasks[currTask];
		for (int j = 0; j < currentTask.dresses.Count; j++) {
			if (currentTask.dresses[j] == dress) {
				return true;
			}
		}
		return false;
	}

}
