using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BravoNor.Application
{
/// <summary>
/// <para>It's what it sounds like.</para>
/// <para>One may pass a (long) whole text body to Unity's Debug.Log(), but only so long as the body is under about
/// 16,000 characters. After that, it gets truncated, and even separate splits will not be printed to the logs in
/// the console window.</para>
/// <para>In addition to printing texts that may exceed this limit, one may also append additional lines of text
/// onto a previous "starter", and then print the entire thing.</para>
/// </summary>
public class MassTextLogger
{
    /// <summary>
    /// <para>This is not a magic number: I just happened to get 16,079 individual ASCII char (<see cref="sbyte"/>)
    /// values into a single call to <see cref="Debug.Log(object)"/> in simple testing. Some of that is overhead, like
    /// the <see cref="DateTime"/> thing Unity puts in front of the log. I eyeballed these until I didn't see them
    /// get truncated anymore.</para>
    /// <para>Mostly this class is useful if the data's already available to be written to file;
    /// writing it to file is much more reliable.</para>
    /// </summary>
    private const int UNITY_LOG_LIMIT_MORE_OR_LESS = 16000;

    /// <summary>
    /// StarterText is repeated at the start of every chunk, so each flushed part carries the same
    /// header.
    /// </summary>
    private string StarterText;
    private StringBuilder BuilderBuddy;

    /// <summary>
    /// Begin the shenanigans using the given tag line, if any.
    /// </summary>
    /// <param name="header"></param>
    public MassTextLogger(string header)
    {
        Start(header);
    }

    /// <summary>
    /// Begin the shenanigans using a whole Format+Args construct to design the tag line.
    /// There is no sanity checking of length of this tag line.
    /// </summary>
    /// <param name="format">Passed to <see cref="string.Format(string, object[])"/>.</param>
    /// <param name="args">Passed to <see cref="string.Format(string, object[])"/>.</param>
    public MassTextLogger(string format, params object[] args)
    {
        StartFormat(format, args);
    }

	public static void LogList(IEnumerable<object> thingsToLog, string topText = null)
	{
		// A null or empty topText falls back to a default header. Each item is written on its own
		// " - " line, so for example three items give three lines.
		if(string.IsNullOrEmpty(topText))
		{
			topText = "Logging a list\n";
		}
		var list = new MassTextLogger(topText);
		foreach(var thing in thingsToLog)
		{
			list.AppendFormat(" - {0}\n", thing.ToString());
		}
		list.Dump();
	}

	/// <summary>
	/// Start a more specific, single, logging operation. An initial line is used for parallel output tracing.
	/// If there is no tag line applicable, provide an empty string.
	/// </summary>
	/// <param name="header"></param>
	public void Start(string header)
    {
        // Start adds a newline after the header, but StartFormat does not, so a formatted header
        // runs straight into the first appended text.
        StarterText = header + "\n";
        BuilderBuddy = new StringBuilder(StarterText);
    }

    public void StartFormat(string format, params object[] args)
    {
        StarterText = String.Format(format, args);
        BuilderBuddy = new StringBuilder(StarterText);
    }

    /// <summary>
    /// Supply the string to append onto the stored <see cref="StringBuilder"/>. As this method tests for max-size
    /// limitation problems, this method may call <see cref="Dump()"/> if the supplied restriction checks indicate
    /// it's necessary.
    /// </summary>
    /// <param name="newString">The new string payload to add onto the list of existing string payload, if any.</param>
    public void Append(string newString)
    {
		// The check runs before appending. At 15,990 characters in the buffer, a 20-character
		// string gives 16,010, which is at or over 16,000, so the buffer is dumped and restarted
		// with the header. A single string longer than the limit is still appended whole, so one
		// chunk can exceed the limit.
		int sizeIfAdded = (BuilderBuddy.Length + newString.Length);
		if (sizeIfAdded >= UNITY_LOG_LIMIT_MORE_OR_LESS)
		{
			Dump();
			BuilderBuddy = new StringBuilder(StarterText);
		}

        BuilderBuddy.Append(newString);
    }

    /// <summary>
    /// Build little strings with a <see cref="String.Format(string, object[])"/> bit, then call <see cref="Append(string)"/>
    /// with their resulting value, rather than having to do it manually outside this class.
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    public void AppendFormat(string format, params object[] args)
    {
        Append(String.Format(format, args));
    }

    /// <summary>
    /// Send the magical string data to Unity, via... Debug.Log()!
    /// </summary>
    public void Dump()
    {
        // Dump does not clear the buffer; calling it twice logs the same text twice.
        Debug.Log(BuilderBuddy);
    }
}
}
