/*
 * Defines the log sources that the multi-log system displays. CarrotLogSourceBase handles the
 * name, a focus flag, registration with CarrotMultiLogSystem, and export to the clipboard or to a
 * mailto link. CarrotLogDataBase<T> keeps a list of entries, drops the oldest ones when its string
 * Add overloads run, and renders the list into one string capped at MaxCharacterLimit, optionally
 * with verbosity colors. CarrotSimpleTextLog is a source that holds a single replaceable string.
 * Every Add path returns early outside debug builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;

namespace Carrot
{
    [System.Serializable]
    public class CarrotLogEntry
    {
        [SerializeField]
        public string Text;

        [HideInInspector]
        public CarrotLogVerbosity Verbosity;

        /// <summary>
        /// Base entries match any channel, so channel filtering only narrows the output for entry
        /// types that override this.
        /// </summary>
        public virtual bool MatchesChannel(string channel) { return true; }
    }

    [System.Serializable]
    public class CarrotLogDataBase<T> : CarrotLogSourceBase where T : CarrotLogEntry, new()
    {
        /// <summary>
        /// When true, OnPostAdd also writes each added entry's text to Unity's console.
        /// </summary>
        public bool RepeatToConsole;
        public List<T> Entries = new List<T>();

        /// <summary>
        /// The string Add overloads first trim to MaxEntryLimit - 1 and then append. For example,
        /// with 100 entries stored, the list is cut to 99 and returns to 100 after the add.
        /// </summary>
        public int MaxEntryLimit = 100;
        /// <summary>
        /// Integer division gives 65535 / 4 = 16383 characters as the ceiling for the string that
        /// GetAsMultiLineString builds.
        /// </summary>
        public readonly int MaxCharacterLimit = ushort.MaxValue / 4;

        public void Add(string text)
        {
            if (!UnityEngine.Debug.isDebugBuild)
            {
                return;
            }

            // Trimming before the append keeps the count at MaxEntryLimit after the new entry is
            // stored.
            ConstrainEntries(MaxEntryLimit - 1);

            T entry = new T();
            entry.Text = text;
            entry.Verbosity = CarrotLogVerbosity.Info;

            Add(entry);
        }

        public void Add(string text, CarrotLogVerbosity verbosity)
        {
            if (!UnityEngine.Debug.isDebugBuild)
            {
                return;
            }

            ConstrainEntries(MaxEntryLimit - 1);

            T entry = new T();
            entry.Text = text;
            entry.Verbosity = verbosity;

            Add(entry);
        }

        /// <summary>
        /// Unlike the string overloads, this overload stores the entry without trimming Entries
        /// first.
        /// </summary>
        public void Add(T entry)
        {
            if (!UnityEngine.Debug.isDebugBuild)
            {
                return;
            }

            Entries.Add(entry);
            OnPostAdd(entry);
        }

        /// <summary>
        /// Runs after the entry is stored; overrides should call the base method to keep the
        /// console echo.
        /// </summary>
        protected virtual void OnPostAdd(T entry) 
        {
            if (RepeatToConsole)
            {
                Debug.Log(entry.Text);
            }
        }

        public override void Clear()
        {
            Entries.Clear();
        }

        /// <summary>
        /// Removes from index 0, which holds the oldest entry, until at most max entries remain.
        /// </summary>
        private void ConstrainEntries(int max)
        {
            while (Entries.Count > max)
            {
                Entries.RemoveAt(0);
            }
        }

        public override bool HasChannels()
        {
            return false;
        }

        /// <summary>
        /// Walks from newest to oldest and prepends each matching entry, so the result reads
        /// oldest-first but the character budget goes to the newest entries. It stops at the first
        /// entry that would push the length past MaxCharacterLimit, dropping that entry and every
        /// older one. For example, with 16000 characters built and a 500-character entry next,
        /// 16500 exceeds 16383, so the 16000-character text is returned.
        /// </summary>
        public override string GetAsMultiLineString(bool richText, string channel)
        {
            string text = string.Empty;

            for (int ii = Entries.Count - 1; ii >= 0; ii--)
            {
                T entry = Entries[ii];

                if (!entry.MatchesChannel(channel))
                {
                    continue;
                }

                string entryText;
                if (richText)
                {
                    entryText = FormatLogEntry(entry);
                }
                else
                {
                    entryText = entry.Text;
                }

                if (text.Length + entryText.Length > MaxCharacterLimit)
                {
                    return text;
                }

                // The newline is attached to the older entry being prepended, so entries are
                // separated and the result has no trailing newline.
                if (!string.IsNullOrEmpty(text))
                {
                    entryText += "\n";
                }
                text = entryText + text;
            }

            return text;
        }

        /// <summary>
        /// Only Error and Warn are wrapped in Unity rich-text color tags; Info and any other
        /// verbosity pass through unchanged.
        /// </summary>
        public virtual string FormatLogEntry(T entry)
        {
            string preText = string.Empty;
            string postText = string.Empty;
            switch (entry.Verbosity) 
            {
                case CarrotLogVerbosity.Error:
                    preText = "<color=#ff7500ff>";
                    postText = "</color>";
                    break;
                case CarrotLogVerbosity.Warn:
                    preText = "<color=#ffff00ff>";
                    postText = "</color>";
                    break;
            }

            
            return preText + entry.Text + postText;
        }    
    }

    public class CarrotSingleLogData : CarrotLogDataBase<CarrotLogEntry>
    {
    }

    /// <summary>
    /// A source holding one string that callers replace whole; the richText and channel arguments
    /// are ignored when rendering.
    /// </summary>
    public class CarrotSimpleTextLog : CarrotLogSourceBase
    {
        public CarrotSimpleTextLog(string name)
        {
            Name = name;
        }

        public string Text;

        public override string GetAsMultiLineString(bool richText, string channel)
        {
            return Text;
        }

        public override void Clear()
        {
            Text = string.Empty;
        }

        public override bool HasChannels()
        {
            return false;
        }
    }

    public abstract class CarrotLogSourceBase 
    {
        private bool InFocus;
        public string Name;

        public abstract string GetAsMultiLineString(bool richText, string filter);
        public abstract void Clear();
        public abstract bool HasChannels();

        /// <summary>
        /// Succeeds only if the CarrotMultiLogSystem singleton exists at call time; otherwise it
        /// returns false and does not retry.
        /// </summary>
        public bool Attach()
        {
            if (SingletonMonoBehaviour<CarrotMultiLogSystem>.Exists)
            {
                SingletonMonoBehaviour<CarrotMultiLogSystem>.Instance.AddLog(this);
                return true;
            }

            return false;
        }

        public void Detach()
        {
            // Outside play mode, Detach does nothing.
            if (!Application.isPlaying)
            {
                return;
            }

            if (SingletonMonoBehaviour<CarrotMultiLogSystem>.Exists)
            {
                SingletonMonoBehaviour<CarrotMultiLogSystem>.Instance.RemoveLog(this);
            }
        }

        public void SetInFocus(bool focus)
        {
            InFocus = focus;
        }

        public bool IsInFocus()
        {
            return InFocus;
        }
        
        /// <summary>
        /// Copies the plain text with an empty channel filter, which every shown entry type
        /// matches, through an IMGUI TextEditor to the system clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            TextEditor textEditor = new TextEditor();
            textEditor.text = GetAsMultiLineString(false, string.Empty);
            textEditor.SelectAll();
            textEditor.Copy();
        }

        /// <summary>
        /// Builds a mailto link with an empty recipient, using the log name for the subject and the
        /// full plain-text log for the body.
        /// </summary>
        public void CopyToEmail()
        {
            string to = string.Empty;
            string subject = CreateEscapeURL("Debuglog: " + Name);
            string body = CreateEscapeURL(GetAsMultiLineString(false, string.Empty));

            WebUtils.OpenURL("mailto:"+to+"?subject="+subject+"&body="+body);
        }

        private string CreateEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+","%20");
        }
        
        /// <summary>
        /// Returns null by default; CarrotMultiChannelLogData overrides it with its known channel
        /// names.
        /// </summary>
        public virtual List<string> Channels() { return null; }
    }
}
