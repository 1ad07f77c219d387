/*
 * Shows a single splash form at a given screen position with a title and message, and lets other
 * code update its message, read its location and close it. Each instance holds at most one form:
 * ShowSplashScreen ignores the call while _splashForm is set, and CloseFormInternal clears the
 * field so a later call can open a new form. Every public method catches exceptions and logs them
 * through _logger instead of passing them to the caller.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    class Splash
    {
        SimpleLogger _logger = new SimpleLogger();
        int _minimumDisplay = 10;
        int _displaySeconds;
        /// <summary>
        /// Static, so all Splash instances share the time of day, in seconds since midnight,
        /// recorded by the latest ShowSplashScreen call; closing the form does not reset it.
        /// </summary>
        static double _openSeconds;
        public static bool CloseRequest;

        /// <summary>
        /// Parameterless signature that lets CloseFormInternal be passed to Control.Invoke.
        /// </summary>
        private delegate void CloseDelegate();

        SplashForm _splashForm;

        public Splash() 
        {
            
        }

        public void ShowSplashScreen(int x, int y, Size size, string text, string msg)
        {
            try
            {
                // While a form is already showing, the call is ignored, including its new
                // position, title and message.
                if (_splashForm != null)
                {
                    return;
                }

                _openSeconds = DateTime.Now.TimeOfDay.TotalSeconds;

                // Shown on the calling UI thread: a second UI thread deadlocks Mono's X11 driver while the ladder scrolls.
                ShowForm(x, y, size, text, msg);
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form error: " + ex.Message));
            }
        }

        private void ShowForm(int x, int y, Size size, string text, string msg)
        {
            try
            {
                // A missing title, or one containing "Form", is replaced with the fixed product
                // title; e.g. "MainForm" becomes "PriceSquawk".
                if (string.IsNullOrEmpty(text) || text.Contains("Form"))
                {
                    text = "PriceSquawk";
                }

                // StartPosition Manual makes the form use Location, so the x and y passed in
                // become its top-left corner.
                _splashForm = new SplashForm()
                {
                    Size = size,
                    Text = text,
                    Location = new Point(x, y),
                    StartPosition = FormStartPosition.Manual
                };

                _splashForm.Msg = msg;

                _splashForm.Show();
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form error: " + ex.Message));
            }
        }

        public void CloseForm()
        {
            try
            {
                if (_splashForm == null)
                {
                    return;
                }
                // Close runs through Invoke on the thread that owns the form's handle, so callers
                // on other threads can use this method; the call returns only after
                // CloseFormInternal has finished.
                _splashForm.Invoke(new CloseDelegate(CloseFormInternal));
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form error: " + ex.Message));
            }
        }

        public Point GetLocation()
        {
            try
            {
                // With no form open, or after a logged error, the origin (0, 0) is returned, so
                // callers cannot tell these cases apart from a form that really sits at the
                // origin.
                if (_splashForm != null)
                {
                    return _splashForm.Location;
                }
                return new Point(0, 0);
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form location error: " + ex.Message));
            }
            return new Point(0, 0);
        }

        private void CloseFormInternal()
        {
            try
            {
                if (_splashForm != null)
                {
                    _splashForm.Close();
                    // Clearing the field lets ShowSplashScreen open a fresh form and turns later
                    // SetMsg and CloseForm calls into no-ops.
                    _splashForm = null;
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form error: " + ex.Message));
            }

        }

        private void SetMsgInternal(string msg)
        {
            try
            {
                if (_splashForm != null)
                {
                    _splashForm.Msg = msg;
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form error: " + ex.Message));
            }
        }

        public void SetMsg(string msg)
        {
            try
            {
                if (_splashForm == null)
                {
                    return;
                }

                // Before the form's window handle exists the message is dropped, not queued, so an
                // early SetMsg has no effect.
                if (_splashForm.IsHandleCreated)
                {
                    _splashForm.Invoke((MethodInvoker)delegate
                    {
                        SetMsgInternal(msg);
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, string.Format("Splash form msg error: " + ex.Message));
            }
        }
    }
}
