using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravotix.MVCFramework;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Request;


namespace Dravotix.MVCFramework.View
{
	/// <summary>
	/// Abstract class that all views should derive from.
	/// </summary>
	public abstract class AbstractStandardView : System.Windows.Forms.UserControl, IView, ISubscriber, IRequestGenerator, IStartable
	{
		/// <summary>
		/// Containers show the view's toolbar unless a derived class turns it off.
		/// </summary>
		private bool toolBarVisible = true;
		
		private Dravotix.MVCFramework.Common.IPublisher    viewPublisher;
		
		private Dravotix.MVCFramework.Common.IRequestRouter viewRequestRouter;
		
		/// <summary>
		/// Minimized event variable, used by implementing classes.
		/// </summary>
		private OnMinimizedChanged MinimizedEvent;
		
		/// <summary>
		/// Minimized flag.
		/// </summary>
		private bool minimized = false;
		
		/// <summary>
		/// Image used by a container to display this view on its toolbar.
		/// </summary>
		private System.Drawing.Image viewImage;
		
		/// <summary>
		/// The name of the view that is used by containers.  Namely, should have be
		/// set with a meaningful readable name for the container.
		/// </summary>
		private string viewName;
		
		#region Properties
		/// <summary>
		/// The types that this class would like to subscribe to events with.
		/// </summary>
		public abstract IList<Type> DesiredSubscriptions
		{
			// Read by the framework to decide which published data types reach
			// HandlePublishedData.
			get;
		}
		
		#endregion
		
		public abstract void HandlePublishedData(DataPacket dataPacket);
		
 		/// <summary>
 		/// Standard constructor.
 		/// </summary>
 		/// <param name="requestRouter">The application's request router use to send requests.</param>
		/// <param name="publisher">The view's publisher.</param>
		protected AbstractStandardView (IRequestRouter requestRouter, IPublisher publisher)
		{
			// Router and publisher are assigned before setupView, so setupView can use them.
			// setupView runs from the base constructor, before the derived constructor body, so it
			// must not rely on state that body sets.
			this.InitRequestGenerator(requestRouter);
			this.publisher = publisher;
			this.setupView();
		}
		
		/// <summary>
		/// Sets the request router this view uses to send requests.
		/// </summary>
		/// <param name="requestRouter"></param>
    	public void InitRequestGenerator(IRequestRouter requestRouter)
    	{
			this.requestRouter = requestRouter;
    	}
		
		/// <summary>
		/// Sets up the view for runtime display.  This should be used by all
		/// classes that inherit from this class.
		/// </summary>
		protected abstract void setupView();
		
		/// <summary>
		/// Raised when the minimized state of the view changes.
		/// </summary>
		public event OnMinimizedChanged MinimizedChanged
		{
			// Synchronized accessors lock on this instance while adding or removing handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { MinimizedEvent += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { MinimizedEvent -= value; }
		}
		
		/// <summary>
		/// Used by the container program, used  to get/set whether a view
		/// is minimized.
		/// </summary>
		public bool Minimized
		{
			get
			{
				return minimized;
			}
			set
			{
				// Handlers are raised on every set, even when the value is unchanged. The null
				// check covers the case with no subscribers.
				minimized = value;
				if (MinimizedEvent != null )
					MinimizedEvent(minimized);
			}
	   }
		
		/// <summary>
		/// Used by the container program, used to get the name by which
		/// the container program will refer to this view.
		/// </summary>
		public string      Name         { get { return name ; } }
		
		/// <summary>
		/// Used by the container program, used to get the icon that contains
		/// display on the  container's toolbar.
		/// </summary>
		public System.Drawing.Image ViewImage
		{
			get
			{
				// Null unless a derived class assigns image.
				return image;
			}
		}
		
		/// <summary>
		/// All this means is when this panel is added to a container
		/// is the users toolbar for this panel visible.  Only used by 
		/// framework.
		/// </summary>
		public bool ToolBarVisible
		{
			get { return toolBarVisible; }
			set { toolBarVisible = value; }
		}
		
		/// <summary>
		/// Accessor to the view's internal image for convenience.
		/// </summary>
		protected System.Drawing.Image image
		{
			get
			{
				return viewImage;
			}

			set
			{
				viewImage = value;
			}
		}
		
		/// <summary>
		/// Accessor to the view's name for convenience.
		/// </summary>
		protected string name
		{
			get
			{
				return viewName;
			}
			
			set
			{
				viewName = value;
			}
		}
		
		/// <summary>
		/// Accessor for this view's publisher.
		/// </summary>
		protected IPublisher publisher
		{
			get
			{
				return viewPublisher;
			}
			
			set
			{
				viewPublisher = value;
			}
		}
		
		protected IRequestRouter requestRouter
		{
			get { return viewRequestRouter; }
			set { viewRequestRouter = value; }
		}		
		
		#region IStartable Members
		
		/// <summary>
		/// Runtime only, tell the view to start once the framework is good and
		/// ready.  Implementing classes should use this to perform certain
		/// tasks that should not be executed on construction.  TYPICALLY: DON'T
		/// USE A CONSTRUCTOR IN THIS FRAMEWORK, USE THIS METHOD TO KICKOFF
		/// RUNTIME STUFF-- or MISS EVENTS!!!
		/// </summary>
		public abstract void Start();

		#endregion


		#region ISubscriber Members

		bool ISubscriber.IsDisposed
		{
            // Reports the control's own disposed state through the ISubscriber interface.
            get => this.IsDisposed;
		}

		#endregion
	}
}
