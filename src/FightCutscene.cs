using UnityEngine;

/// <summary>
/// The cut-scene that covers the change into a battle: StartRender renders the current view
/// once and, on the next frame, calls its done event.
/// </summary>
public class FightCutscene : MonoBehaviour
{
	private iTween.EventDelegate m_doneEvent;
	private int m_renderFrame = -1;

	public void StartRender(iTween.EventDelegate renderDoneDelegate)
	{
		m_doneEvent = renderDoneDelegate;
		m_renderFrame = 1;
	}

	private void Update()
	{
		if (m_renderFrame > 0)
		{
			--m_renderFrame;
			if (m_renderFrame == 0)
			{
				m_renderFrame = -1;
				iTween.EventDelegate done = m_doneEvent;
				m_doneEvent = null;
				if (done != null)
					done();
			}
		}
	}
}
