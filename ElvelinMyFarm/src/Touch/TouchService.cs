/*
 * Turns raw touches into gesture events. Assigning a listener hooks its began, moved and ended
 * callbacks to this service. A touch start records the first finger's point and time. Each move or
 * end then pairs that start with the current point and Bounds into a TouchDescription, published
 * as TouchMoved or TouchEnded. Only the first touch in each list is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Events;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Touch
{
	public class TouchService
	{
		private CCEventListenerTouchAllAtOnce _touchListener;
	    public CCEventListenerTouchAllAtOnce TouchListener
	    {
	        get
	        {
                return _touchListener;
	        }
	        set
	        {
	            // Handlers are attached on assignment, so setting a listener is enough to start
	            // receiving its events.
	            _touchListener = value;
	            if (_touchListener != null)
	            {
	                _touchListener.OnTouchesEnded = OnTouchesEnded;
	                _touchListener.OnTouchesBegan = OnTouchesBegan;
	                _touchListener.OnTouchesMoved = OnTouchesMoved;
	            }
	        }
	    }
	    public CCRect Bounds { get; set; }

	    private CCPoint _touchesBeganPoint;
		private CCPoint _touchesEndedPoint;
		private DateTime _touchesBeganDateTime;
		private DateTime _touchesEndedDateTime;

		private readonly IEventAggregator _eventAggregator;

		public TouchService(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
		}
			
		private void OnTouchesBegan(List<CCTouch> touches, CCEvent touchEvent)
		{
			_touchesBeganPoint = new CCPoint(touches [0].Location.X, touches [0].Location.Y);
			_touchesBeganDateTime = DateTime.Now;
		}

		private void OnTouchesMoved(List<CCTouch> touches, CCEvent touchEvent)
		{
			// A move also overwrites the end point and time, so the next move or end replaces
			// them. The begin values stay until the next touch starts.
			_touchesEndedPoint = new CCPoint(touches[0].Location.X, touches[0].Location.Y);
			_touchesEndedDateTime = DateTime.Now;
		    var touchDescription = new TouchDescription(_touchesBeganPoint, _touchesBeganDateTime, _touchesEndedPoint, _touchesEndedDateTime, Bounds);

            _eventAggregator.PublishEvent(new TouchMoved(touchDescription, new List<CCPoint>{ _touchesBeganPoint,_touchesEndedPoint}));
		}

	    private void OnTouchesEnded(List<CCTouch> touches, CCEvent touchEvent)
	    {
	        _touchesEndedPoint = new CCPoint(touches[0].Location.X, touches[0].Location.Y);
	        _touchesEndedDateTime = DateTime.Now;
	        var touchDescription = new TouchDescription(_touchesBeganPoint, _touchesBeganDateTime, _touchesEndedPoint, _touchesEndedDateTime, Bounds);

            // Unlike TouchMoved, this event also carries the original CCEvent.
            _eventAggregator.PublishEvent(new TouchEnded(touchDescription, new List<CCPoint>{_touchesBeganPoint, _touchesEndedPoint}, touchEvent));
	    }

        /// <summary>
        /// The absolute vertical difference between the first and last touch.
        /// </summary>
        private float GetDistanceVertical(List<CCTouch> touches)
        {
            // A null or empty list throws. Example: a first Y of 100 and a last Y of 40 give 60.
            if (touches == null || !touches.Any())
            {
                throw new Exception("There is no touches point");
            }

            var startTouch = touches.First();
            return Math.Abs(touches.Last().Location.Y - startTouch.Location.Y);
        }
    }
}
