// Stand-in for GoKit's tweens (GoKit): eased moves of a Transform's localPosition and localScale.
using System;
using UnityEngine;

public enum GoEaseType { Linear, QuadOut, ElasticOut }

public abstract class AbstractGoTween {
	internal bool destroyed;

	public void play() { Go.AddTween(this); }

	public void destroy() { destroyed = true; }

	internal abstract bool Tick(float dt);
}

public class GoTweenConfig {
	internal bool hasPosition, positionRelative, hasScale, scaleRelative;
	internal Vector3 positionEnd, scaleEnd;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal float delay;
	internal Action<AbstractGoTween> onCompleteAction;

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) {
		hasPosition = true;
		positionEnd = endValue;
		positionRelative = isRelative;
		return this;
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) {
		hasScale = true;
		scaleEnd = endValue;
		scaleRelative = isRelative;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds) {
		delay = seconds;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) {
		onCompleteAction = onComplete;
		return this;
	}
}

public class GoTween : AbstractGoTween {
	Transform target;
	float duration;
	float elapsed;
	GoTweenConfig config;
	Action<AbstractGoTween> onComplete;
	bool started;
	Vector3 startPosition, startScale, endPosition, endScale;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null) {
		// The stub casts the target to Transform and tweens only localPosition and scale. GoKit's
		// GoTween, by contrast, accepts any object and tweens the properties named in its config
		// by reflection.
		this.target = (Transform)target;
		this.duration = duration;
		this.config = config;
		this.onComplete = onComplete;
	}

	internal override bool Tick(float dt) {
		if (!target) {
			return true;
		}
		elapsed += dt;
		if (elapsed < config.delay) {
			return false;
		}
		if (!started) {
			started = true;
			startPosition = target.localPosition;
			startScale = target.localScale;
			endPosition = config.positionRelative ? startPosition + config.positionEnd : config.positionEnd;
			endScale = config.scaleRelative ? startScale + config.scaleEnd : config.scaleEnd;
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - config.delay) / duration) : 1f;
		float e = t < 1f ? Ease(t) : 1f;
		if (config.hasPosition) {
			target.localPosition = t < 1f ? startPosition + (endPosition - startPosition) * e : endPosition;
		}
		if (config.hasScale) {
			target.localScale = t < 1f ? startScale + (endScale - startScale) * e : endScale;
		}
		if (t < 1f) {
			return false;
		}
		if (config.onCompleteAction != null) {
			config.onCompleteAction(this);
		}
		if (onComplete != null) {
			onComplete(this);
		}
		return true;
	}

	float Ease(float t) {
		switch (config.easeType) {
		case GoEaseType.QuadOut:
			return t * (2f - t);
		case GoEaseType.ElasticOut:
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
		default:
			return t;
		}
	}
}
