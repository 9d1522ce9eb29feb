using NUnit.Framework;
using Mono.GetOptions;

namespace Dravotix.MVCFramework.Test {
  internal class DummyOptions : Mono.GetOptions.Options {
    /// <summary>
    /// Static fields are initialized before any instance exists, so each instance's title starts as
    /// "A Title".
    /// </summary>
    private string title = DEFAULT_TITLE;
    /// <summary>
    /// Starts off; only the Logging setter changes it.
    /// </summary>
    private bool logging = false;

    /// <summary>
    /// The default Title for the application.
    /// <c>A Title</c> by default.
    /// </summary>
    public static readonly string DEFAULT_TITLE = "A Title";

    /// <summary>
    /// The application's title.
    /// </summary>
    [Option("The title", "title")]
    public string Title {
      get { return title; }
      set { title = value; }
    }

    /// <summary>
    /// Turn on logging
    /// </summary>
    [Option("Enable logging", "logging")]
    public bool Logging {
      get { return logging; }
      set { logging = value; }
    }
  }
}
