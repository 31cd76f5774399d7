/*
 * Measures frames per second and draws the value near the bottom-right corner. In PerSecond mode
 * it counts frames until a second of scaled time has passed. Otherwise, every duration seconds, it
 * estimates fps from the current frame's time alone.
 */
using UnityEngine;

public class PhoneFPS : MonoBehaviour {
	
	public option PerSecond = option.PerSecond;
	
	int fps;
	
	int fpsCount;
	float sec;
	
	public float duration = .1f;
	float lastTime;
	
	void Update () {
		if (PerSecond == option.PerSecond) {
            sec += Time.deltaTime;
            // Time.deltaTime is scaled, so comparing the sum with timeScale makes the window about
            // one second of real time.
            if (sec >= 1 * Time.timeScale) {
                sec = 0;
                fps = fpsCount;
                fpsCount = 0;
            }

            ++fpsCount;
        } else {
            if (lastTime >= duration) {
                fpsCount = 0;
                sec = 0;
                // The estimate comes from one frame: at deltaTime 0.02 the loop runs 50 times, so
                // fps reads 50. deltaTime must be above zero here for the loop to end.
                while (sec < 1 * Time.timeScale) {
                    sec += Time.deltaTime;
                    ++fpsCount;
                }
                fps = fpsCount;
                lastTime = 0;
            } else
                lastTime += Time.deltaTime;

        }

    }


    void OnGUI () {
        int left = Screen.width - 100; // 100 is the size of the rectangle in the corner of the screen where fps is shown
        int top = Screen.height - 100;
        GUI.Label(new Rect (left, top, 100, 100), "fps: " + fps);
    }
}
