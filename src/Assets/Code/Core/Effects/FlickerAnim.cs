/*
 * Makes a set of renderers flicker by switching each one's "_TintColor" between its original value
 * and a slightly darker copy at random intervals. OnEnable records each tint and builds the
 * darkened twin at the same index. Update waits until the current random delay has passed, then
 * Flicker toggles the state, draws the next delay and applies the matching colors. OnDisable puts
 * the recorded tints back. Lit periods last a value drawn from the delay range, and unlit periods
 * last a value drawn from the duration range.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;

public class FlickerAnim : TPBehavior 
{
	#region Custom Debug
	public FlickerAnimDebug CustomDebug;
    [System.Serializable]
    public class FlickerAnimDebug
    {
    }
	#endregion Custom Debug

	#region Data
    /// <summary>
    /// Each renderer pairs by index with the entries in both color lists, and those lists are
    /// rebuilt every time the component is enabled.
    /// </summary>
    public List<Renderer> _targetRenderers = new List<Renderer>();
	/// <summary>
	/// Added to the HSV value (brightness) of each tint; a value of 0.6 with -0.05 gives 0.55.
	/// </summary>
	[SerializeField] protected float _unlitColorValueOffset = -0.05f;
    [SerializeField] protected Vector2 _flickerDelayRange;
    [SerializeField] protected Vector2 _flickerDurationRange;

    protected List<Color> _colorsBackup = new List<Color>();
    protected List<Color> _colorsUnlit = new List<Color>();
    
    private bool _isUnlit;
    private float _delay;
    private float _lastFlickerTime;
	#endregion Data

	#region Engine-Level
	#region Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    protected override void Awake()
    {
        base.Awake();

        // Swapping reversed bounds keeps Random.Range given min then max; (3, 1) becomes (1, 3).
        if (_flickerDelayRange.x > _flickerDelayRange.y)
            _flickerDelayRange = new Vector2(_flickerDelayRange.y, _flickerDelayRange.x);
        if (_flickerDurationRange.x > _flickerDurationRange.y)
            _flickerDurationRange = new Vector2(_flickerDurationRange.y, _flickerDurationRange.x);

        RandomDelay();
        _lastFlickerTime = Time.time;

        _isUnlit = false;
    }
    protected override void Start()
	{
		base.Start();
	}
	protected override void Update()
	{
		base.Update();

        // The deadline is the time of the last toggle plus the delay drawn for the current state.
        if (Time.time >= _lastFlickerTime + _delay)
            Flicker();
	}
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
    protected override void OnEnable()
    {
        base.OnEnable();

        if (_targetRenderers == null)
        {
            // With no list there is nothing to flicker, so the component turns itself off instead
            // of building colors.
            enabled = false;
            return;
        }

        InitColors();
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        // Puts the recorded tints back, so a renderer isn't left dark when the component is
        // disabled during an unlit period.
        RestoreTargetRenderersColor();
    }
	#endregion Awake / Start / Update / FixedUpdate / LateUpdate / OnEnable / OnDisable
    
    #region Util Functions
    private void RandomDelay()
    {
        // Flicker calls this after flipping _isUnlit, so it picks how long the new state lasts:
        // the duration range when unlit, the delay range when lit.
        _delay = _isUnlit ? UnityEngine.Random.Range(_flickerDurationRange.x, _flickerDurationRange.y) : UnityEngine.Random.Range(_flickerDelayRange.x, _flickerDelayRange.y);
    }
    private void Flicker()
    {
        _isUnlit = !_isUnlit;
        _lastFlickerTime = Time.time;
        RandomDelay();
        SetTargetRenderersColor();
    }
    private void SetTargetRenderersColor()
    {
        for (int i = 0; i < _targetRenderers.Count; ++i)
        {
            // _isUnlit has already been flipped by Flicker, so this applies the color of the state
            // just entered.
            _targetRenderers[i].material.SetColor("_TintColor", _isUnlit ? _colorsUnlit[i] : _colorsBackup[i]);
        }
    }
    private void InitColors()
    {
        _colorsBackup.Clear();
        _colorsUnlit.Clear();

        for (int i = 0; i < _targetRenderers.Count; ++i)
        {
            Color colRsc = _targetRenderers[i].material.GetColor("_TintColor");
            _colorsBackup.Add(colRsc);

            float h, s, v;
            TPHelpers.RGBToHSV(colRsc, out h, out s, out v);
            // Alpha is set aside and written back afterwards, so only the brightness changes and
            // transparency stays as it was.
            float a = colRsc.a;
            colRsc = TPHelpers.HSVToRGB(h, s, v + _unlitColorValueOffset);
            colRsc.a = a;

            _colorsUnlit.Add(colRsc);
        }
    }
    private void RestoreTargetRenderersColor()
    {
        for (int i = 0; i < _targetRenderers.Count; ++i)
        {
            _targetRenderers[i].material.SetColor("_TintColor", _colorsBackup[i]);
        }
    }
    #endregion Util Functions

    #region Debug Info
    protected override void DebugInputs() { base.DebugInputs(); }
    #endregion Debug Info
	#endregion Engine-Level
}
