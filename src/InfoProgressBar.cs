using UnityEngine;

/// <summary>
/// 带数值的进度条：ValueText 显示数值，ProgressBar 显示数值占 MaxValue 的比例（没有进度条时只显示数值）。
/// SetValue 的三参数形式让数值在 time 秒内从 fromValue 涨到 value。
/// </summary>
public class InfoProgressBar : MonoBehaviour
{
	public UIProgressBar ProgressBar;
	public SpriteText ValueText;
	// 满格时的数值（界面上设置，SetMaxValue 修改）
	public int MaxValue = 100;

	private int _mValue = 0;
	private float _mFromValue = 0f;
	private float _mShowTime = 0f;
	private float _mTimer = 0f;

	public void SetMaxValue(int maxValue)
	{
		MaxValue = maxValue;
		ShowValue(_mShowTime > 0f ? Mathf.Lerp(_mFromValue, _mValue, _mTimer / _mShowTime) : _mValue);
	}

	public void SetValue(int value)
	{
		_mValue = value;
		_mShowTime = 0f;
		ShowValue(value);
	}

	/// <summary>
	/// The shown value runs from fromValue up to value over time seconds; a time of 0 shows value at once.
	/// </summary>
	public void SetValue(int value, int fromValue, float time)
	{
		_mValue = value;
		_mFromValue = fromValue;
		_mShowTime = time;
		_mTimer = 0f;
		ShowValue(time > 0f ? fromValue : value);
	}

	public void Hide(bool hide)
	{
		if (null != ProgressBar)
			ProgressBar.Hide(hide);
		if (null != ValueText)
			ValueText.Hide(hide);
	}

	void Update ()
	{
		if (_mShowTime <= 0f)
			return;

		_mTimer += Time.deltaTime;
		if (_mTimer >= _mShowTime)
		{
			_mShowTime = 0f;
			ShowValue(_mValue);
		}
		else
		{
			ShowValue(Mathf.Lerp(_mFromValue, _mValue, _mTimer / _mShowTime));
		}
	}

	private void ShowValue(float value)
	{
		if (null != ValueText)
			ValueText.Text = Mathf.RoundToInt(value).ToString();
		if (null != ProgressBar)
			ProgressBar.Value = MaxValue > 0 ? Mathf.Clamp01(value / MaxValue) : 0f;
	}
}
