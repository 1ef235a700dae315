// Stand-in for UniRx: the names that the game uses, handing the work to System.Reactive on the
// engine's scheduler, which advances once a frame to the engine's clock, so every tick runs on
// the frame loop.
using System;
using UnityEngine;

namespace UniRx
{
	public struct Unit
	{
		public static readonly Unit Default = new Unit ();
	}

	public class Subject<T> : IObservable<T>
	{
		readonly System.Reactive.Subjects.Subject<T> inner = new System.Reactive.Subjects.Subject<T> ();

		public IDisposable Subscribe (IObserver<T> observer) => inner.Subscribe (observer);

		public void OnNext (T value) => inner.OnNext (value);
	}

	public static class Observable
	{
		public static IObservable<long> Interval (TimeSpan period) => System.Reactive.Linq.Observable.Interval (period, Engine.scheduler);

		public static IObservable<T> Throttle<T> (this IObservable<T> source, TimeSpan dueTime) => System.Reactive.Linq.Observable.Throttle (source, dueTime, Engine.scheduler);
	}

	public static class DisposableExtensions
	{
		/// <summary>Disposed when the GameObject is destroyed.</summary>
		public static T AddTo<T> (this T disposable, GameObject gameObject) where T : IDisposable
		{
			gameObject.destroyedActions += disposable.Dispose;
			return disposable;
		}
	}
}
