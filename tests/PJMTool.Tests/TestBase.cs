/*
 * Sets up a throwaway environment for UI tests and gives them helpers for driving the program.
 * Each test instance gets its own temporary folder holding a copy of the shipped SQLite database,
 * and Sql runs queries against that copy. Field and Call use reflection to reach members the tests
 * cannot otherwise touch. WithDialogs runs an action while a timer answers the dialogs it opens,
 * one at a time and in order. FileName, Click and Find supply those answers by searching a form's
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PJMTool.Tests
{
    /// <summary>
    /// Gives each test a fresh copy of the database, and answers the dialogs that the program opens.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        /// <summary>
        /// A new Guid per instance gives every test its own folder, so tests never share a database
        /// file.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "pjmtool-" + Guid.NewGuid());

        protected TestBase()
        {
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PerformanceIndex.sqlite"), Path.Combine(folder, "PerformanceIndex.sqlite"));
            // Makes |DataDirectory| placeholders in connection strings resolve to the copied
            // database.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            pjmForm.PGuid = Guid.NewGuid();
        }

        public void Dispose()
        {
            // Disposing a form removes it from Application.OpenForms, so the loop walks a snapshot
            // instead of the live collection.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                form.Dispose();
            }
            // Releases pooled connections so that nothing keeps the database file open after the
            // test.
            SQLiteConnection.ClearAllPools();
        }

        protected object Sql(string sql, params object[] values)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "PerformanceIndex.sqlite")))
            {
                connection.Open();
                SQLiteCommand command = new SQLiteCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    // Values bind by position: the first value is @p0, the second @p1, and so on.
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return command.ExecuteScalar();
            }
        }

        protected void Lookups()
        {
            foreach (string table in new[] { "Dimension", "Role", "Goal", "Key_Figure" })
            {
                for (int i = 1; i <= 3; i++)
                {
                    // Adds twelve rows in all, such as Role1, Role2 and Role3.
                    Sql("INSERT INTO " + table + " (Name) VALUES (@p0)", table + i);
                }
            }
        }

        protected static T Field<T>(object owner, string name)
        {
            // Searches only non-public instance fields of the runtime type and fails if none has
            // this name.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Runs the action while a timer hands each form that opens meanwhile to answer, in order.
        /// </summary>
        protected static void WithDialogs(Action action, params Action<Form>[] answers)
        {
            // Forms already open before the action are never answered.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a modal
            // dialog runs its own message loop.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    // seen.Add is false for a form met before, so each new form gets at most one
                    // answer, and each tick gives at most one.
                    if (form.Visible && seen.Add(form) && queue.Count > 0)
                    {
                        queue.Dequeue()(form);
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            // The test fails if any answer was never used.
            Assert.Empty(queue);
        }

        /// <summary>
        /// Answers a file dialog with a file name, or cancels it for null.
        /// </summary>
        protected static Action<Form> FileName(string path)
        {
            return form =>
            {
                if (path != null)
                {
                    Find<ComboBox>(form).Find(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                }
                // Accepts either Open or Save, whichever the dialog shows.
                Click(form, path == null ? "Cancel" : "Save", "Open");
            };
        }

        protected static void Click(Form form, params string[] texts)
        {
            // Removing & turns a mnemonic caption such as "&Save" into "Save"; the first matching
            // button is clicked.
            Find<Button>(form).Find(b => Array.IndexOf(texts, b.Text.Replace("&", "")) >= 0).PerformClick();
        }

        protected static List<T> Find<T>(Control parent) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    found.Add((T)child);
                }
                // Depth-first: each control comes before its own descendants.
                found.AddRange(Find<T>(child));
            }
            return found;
        }
    }
}
