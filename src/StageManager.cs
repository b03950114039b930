using UnityEngine;

/// <summary>
/// Puts the chosen car at the start (this object's place); each parking spot is a step, reached when
/// the car stops inside it; the last one clears the stage. A crash costs a life.
/// </summary>
public class StageManager : MonoBehaviour {
	public int stageNum;
	public Transform[] spots;
	public float spotRadius = 2f;
	public float zoomIn = 10f;
	public float zoomOut = 25f;
	public int maxLife = 3;
	Car car;
	int step;
	int life;
	// Cleared or failed: the stage is over until a retry.
	bool over;

	public void ResetStage() {
		life = maxLife;
		step = 0;
		over = false;
		PutBack();
		GameGUI.instance.ChangeLife(life);
		GameGUI.instance.ChangeStep(1, spots.Length);
	}
	public void Crash() {
		if(over) {
			return;
		}
		life--;
		GameGUI.instance.ChangeLife(life);
		if(0 < life) {
			PutBack();
			GameGUI.instance.ShowRevert(true);
		}
		else {
			over = true;
			car.Stop();
			GameGUI.instance.Fail();
		}
	}
	void PutBack() {
		car.Stop();
		car.transform.position = transform.position;
		car.transform.eulerAngles = transform.eulerAngles;
	}
	void Start() {
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/DorvotroCar" + RP3D.GetCarNum()));
		go.name = "DorvotroCar";
		car = go.GetComponent<Car>();
		GameGUI.instance.SetZoomIn(zoomIn);
		GameGUI.instance.SetZoomOut(zoomOut);
		ResetStage();
	}
	void Update() {
		if(over || GameGUI.instance.state != GameGUI.GameState.Play) {
			return;
		}
		if(car.velocity == 0f && Vector3.Distance(car.transform.position, spots[step].position) < spotRadius) {
			step++;
			if(step < spots.Length) {
				GameGUI.instance.ChangeStep(step + 1, spots.Length);
			}
			else {
				over = true;
				car.Stop();
				Game.instance.ClearStage();
			}
		}
	}
}
