using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TeltaZo.Power.WindowsInterface;
using TeltaZo.ExpressionParser;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Control that parses mathematical and unit expressions it is given for value input
    /// </summary>
    public class UnitsTextBox : RichTextBox, ISupportInitialize
    {
        /// <summary>
        /// Enumerated types of units
        /// </summary>
        public enum UnitType
        {
            /// <summary>
            /// The value is a distance
            /// </summary>
            Distance = 0,
            /// <summary>
            /// The value is an angle
            /// </summary>
            Angle = 1,
            /// <summary>
            /// The value is a percentage
            /// </summary>
            Percent = 2,
            /// <summary>
            /// The value is an integer value
            /// </summary>
            Integer = 3,
            /// <summary>
            /// The value is a unitless mathematical fomula
            /// </summary>
            Unitless = 4
        }

        TeltaZo.ExpressionParser.Tokenizer m_parser;
        /// <summary>
        /// Moves the caret to the end after the text is rewritten. It is consumed by UpdateText or
        /// Evaluate.
        /// </summary>
        bool m_resetCursor; // resets the cursor at the end of the control
        UnitType m_unitType; // The value's type
        decimal m_lastEval; // the last evaluated value
        bool m_allowFunctions; // the box currently allows functions
        bool m_validInput; // the box currently has acceptable input
        Color m_backColor = SystemColors.Window; // the original back color
        bool m_blockParenInsertion; // block putting in auto parenthesis
        bool m_initValue; // if the value has been initialized
        bool m_forceValueChanged; // force changing the value regardless of any changes
        bool m_selectingText; // the object is currently selecting text
        /// <summary>
        /// Set while this box pushes its value into NumberBox, so a Value assignment coming back
        /// from it does not rewrite the text.
        /// </summary>
        bool m_ignoreNextSetValue; // ignore the next value set
        bool m_inLostFocus; // in an lost focus call
        /// <summary>
        /// Evaluate only does work when this is set. Any text change or step sets it, and Evaluate
        /// clears it.
        /// </summary>
        bool m_needsReeval = true; // needs to be reevaluated - expression has changed

        /// <summary>
        /// the ParsedNumberBox linked to this text box
        /// </summary>
        public ParsedNumberBox NumberBox;

        /// <summary>
        /// The increment to increase the value
        /// </summary>
        public decimal Increment { get; set; }
        /// <summary>
        /// Number of decimal places to display
        /// </summary>
        public int DecimalPlaces { get; set; }
        /// <summary>
        /// Minimum value allowed for this control
        /// </summary>
        public decimal Minimum { get; set; }
        /// <summary>
        /// Maximum value allowed for this control
        /// </summary>
        public decimal Maximum { get; set; }
        /// <summary>
        /// Stop the refresh of all the text when set to true
        /// </summary>
        public bool PauseTextChanged { get; set; }

        /// <summary>
        /// Forecolor of the text when in an error state
        /// </summary>
        public Color ErrorForeColor { get; set; }
        /// <summary>
        /// Backcolor of the control when in an error state
        /// </summary>
        public Color ErrorBackColor { get; set; }
        /// <summary>
        /// The control's unit type
        /// </summary>
        public UnitType TypeOfUnits
        {
            get { return m_unitType; }
            set
            {
                m_unitType = value;

                // Check allowed tokens
                if (m_unitType == UnitType.Unitless || m_unitType == UnitType.Integer)
                {
                    // Remove units tokens
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens & (~(Token.LBracket | Token.RBracket | Token.Mult |
                        Token.Div | Token.Exp | Token.No | Token.Yes | Token.Text | Token.Identifier | Token.Degree | Token.Percent_F));
                }

                if (m_unitType == UnitType.Percent || m_unitType == UnitType.Integer)
                {
                    // Remove function tokens
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens & (~(Token.Trig | Token.ReservedFunction));
                    // This overwrites AllowFunctions, so setting AllowFunctions before TypeOfUnits
                    // has no effect for Percent or Integer.
                    m_allowFunctions = false;
                }

                if (m_unitType == UnitType.Angle)
                {
                    // Remove units tokens
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens & (~(Token.LBracket | Token.RBracket | Token.Mult |
                        Token.Div | Token.Exp | Token.No | Token.Yes | Token.Text | Token.Identifier | Token.Degree | Token.Percent_F));

                    m_parser.AcceptedTokens = m_parser.AcceptedTokens | Token.Degree;
                }
                else if (m_unitType == UnitType.Percent)
                {
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens & (~(Token.LBracket | Token.RBracket | Token.Mult |
                        Token.Div | Token.Exp | Token.No | Token.Yes | Token.Text | Token.Identifier | Token.Degree | Token.Percent_F));
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens | Token.Percent_F;
                }
            }
        }

        /// <summary>
        /// Allow functions to be used within the text box
        /// </summary>
        public bool AllowFunctions
        {
            get { return m_allowFunctions; }
            set
            {
                m_allowFunctions = value;

                if (!m_allowFunctions)
                {
                    // Remove function tokens
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens & (~(Token.Trig | Token.ReservedFunction));
                }
                else
                {
                    // Add functions
                    m_parser.AcceptedTokens = m_parser.AcceptedTokens | Token.Trig | Token.ReservedFunction;
                }
            }
        }

        /// <summary>
        /// Sets and gets the current value
        /// </summary>
        public decimal Value
        {
            get
            {
                // Recalculate Value
                Evaluate();
                return m_lastEval;
            }
            set
            {
                if (!m_ignoreNextSetValue)
                {
                    // if the value is initialized or doesn't equal the last evaluated
                    if (!m_initValue || (double)value != m_parser.GetLastEvaluatedValueWithoutUnits())
                    {
                        m_initValue = true;
                        // The text is set with updates paused, so the TextChanged handler does not
                        // parse it again. Then the pause is lifted and the text is parsed and
                        // evaluated once, explicitly.
                        SetTextWithoutUpdate(value.ToString());
                        PauseTextChanged = false;
                        UpdateText();
                        Evaluate();
                    }
                }

                // Set this as the active box
                if (AllowAutoFocus && !m_inLostFocus)
                {
                    NumberBox.SetAsActive();
                    // Focusing from a non-UI thread is skipped. The active-box call above still
                    // happens.
                    if (!InvokeRequired)
                    {
                        Focus();
                        Select(0, Text.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Allow the autofocus on value set
        /// </summary>
        public bool AllowAutoFocus { get; set; }

        /// <summary>
        /// Indicates if the last set of input was valid
        /// </summary>
        public bool ValidInput
        {
            get { return m_validInput; }
            set
            {
                m_validInput = value;
                HighlightSyntaxErrors();

                // No syntax error exists
                if (m_validInput)
                {
                    // Use previous back color
                    BackColor = m_backColor;

                    // Update the value of the number box
                    double valueWithoutUnits = ValidateBounds(m_parser.GetLastEvaluatedValueWithoutUnits());
                    // Pushes to NumberBox only when the clamped value changed, compared with
                    // IwMath.AreSame tolerance, or when a forced update is pending. The flag
                    // around the call stops NumberBox from writing Value back into this box.
                    if((m_forceValueChanged || !IwMath.AreSame((double)m_lastEval, valueWithoutUnits)) && NumberBox != null)
                    {
                        m_forceValueChanged = false;
                        m_ignoreNextSetValue = true;
                        NumberBox.UpdateValue();
                        m_ignoreNextSetValue = false;
                    }
                }
                else
                {
                    // Save previous back color
                    if (BackColor != ErrorBackColor)
                        m_backColor = BackColor;

                    // Set the error color
                    BackColor = ErrorBackColor;
                }
            }
        }

        /// <summary>
        /// Constructor for UnitsTextBox
        /// </summary>
        public UnitsTextBox(ParsedNumberBox numberBox = null)
        {
            AllowAutoFocus = true;

            Increment = 1;
            DecimalPlaces = 3;
            // The default limits are plus or minus IwMath.BigDouble, so they act as no bound at
            // all.
            Minimum = (decimal)-IwMath.BigDouble;
            Maximum = (decimal)IwMath.BigDouble;
            ErrorBackColor = SystemColors.ControlLight;
            ErrorForeColor = Color.Red;

            m_parser = new TeltaZo.ExpressionParser.Tokenizer();
            m_lastEval = 0;
            NumberBox = numberBox;

            AcceptsTab = false;
            TabStop = true;

            TextChanged += UnitsTextBox_TextChanged;
            KeyDown += UnitsTextBox_KeyDown;
            MouseWheel += UnitsTextBox_MouseWheel;
            LostFocus += UnitsTextBox_LostFocus;
        }

        private void UnitsTextBox_LostFocus(object sender, System.EventArgs e)
        {
            // Stops a Value assignment made during ForceValueChanged from pulling focus back to
            // this box while it is losing focus.
            m_inLostFocus = true;

            // Force the value to update if the settings specify it
            if (CanFocus && NumberBox.ForceUpdateOnLostFocus)
            {
                ForceValueChanged();
            }

            // allow tabbing from this text box to other numeric inputs
            if (NativeMethods.IsKeyDown(WindowsKey.Tab))
            {
                // tab was pressed, move the focus
                int numCtrls = Parent.Parent.Controls.Count;
                int currentTabOrder = Parent.TabIndex;
                if (NativeMethods.IsKeyDown(WindowsKey.ShiftKeyUnspecified))
                {
                    --currentTabOrder;
                    if (currentTabOrder < 0)
                    {
                        // Wraps around: with 4 controls, Shift+Tab from index 0 goes to 3, and Tab
                        // from 3 goes to 0.
                        currentTabOrder = numCtrls - 1;
                    }
                }
                else
                {
                    ++currentTabOrder;
                    if (currentTabOrder >= numCtrls)
                    {
                        currentTabOrder = 0;
                    }
                }

                // search for the control with the next/right tab index
                var controls = Parent.Parent.Controls;
                for (int i = 0; i < numCtrls; ++i)
                {
                    Control ctrl = controls[i];
                    if (ctrl.TabIndex == currentTabOrder)
                    {
                        var numberBox = ctrl as ParsedNumberBox;
                        if (numberBox != null)
                        {
                            // need to focus on the text box of this numeric input
                            numberBox.TextBox.Focus();
                            // The whole text is selected so typing replaces the value. The
                            // selection length uses the number box's Text.
                            numberBox.TextBox.Select(0, numberBox.Text.Length);
                        }
                        else
                        {
                            // focus directly... probably wont happen, but extenisible anyways
                            ctrl.Focus();
                        }

                        break;
                    }
                }
            }
            m_inLostFocus = false;
        }

        /// <summary>
        /// The mouse wheel has been scrolled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UnitsTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // check the mouse delta
            if (e.Delta > 0)
            {
                IncreaseValue();
            }
            else if (e.Delta < 0)
            {
                DecreaseValue();
            }
        }

        /// <summary>
        /// The Key down event callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UnitsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // recognize when enter is pressed
            if (e.KeyCode == Keys.Return)
            {
                Evaluate();
            }
            else if (e.KeyCode == Keys.Up)
            {
                IncreaseValue();
            }
            else if (e.KeyCode == Keys.Down)
            {
                DecreaseValue();
            }
            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Deleting or backspacing turns off the next automatic parenthesis insertion, so
                // deleting a bracket does not put one straight back.
                m_blockParenInsertion = true;
            }
        }

        /// <summary>
        /// Forces the value to report valueChanged, even if nothing was strictly changed
        /// </summary>
        public void ForceValueChanged()
        {
            // Force update with call to updateText
            m_forceValueChanged = true;
            // The flag must be set before UpdateText, because that is where ValidInput reads it to
            // push to NumberBox even when the value is unchanged.
            UpdateText();
            Evaluate();
            m_forceValueChanged = false;
        }

        /// <summary>
        /// Callback for text changed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnitsTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Selection changes made while highlighting errors recolor the text and raise
            // TextChanged. Those calls are ignored here to avoid re-entering UpdateText.
            if (!m_selectingText)
            {
                // Set this as the active box
                NumberBox.SetAsActive();

                // Check if the text is in a valid or invalid state
                UpdateText();
            }
        }

        /// <summary>
        /// Updates the text and validity of the data
        /// </summary>
        private void UpdateText()
        {
            int length = Text.Length;
            if (length > 0)
            {
                // A single leading or trailing newline, for example from pasting or pressing
                // Enter, is removed without a reparse. The parse below then runs on the trimmed
                // text.
                if (Text[Text.Length - 1] == '\n')
                {
                    SetTextWithoutUpdate(Text.Substring(0, Text.Length - 1));
                }
                else if (Text[0] == '\n')
                {
                    SetTextWithoutUpdate(Text.Remove(0, 1));
                }
            }

            // Check if text can be processed at all
            if (!PauseTextChanged)
            {
                m_needsReeval = true;
                m_parser.LoadBuffer(Text);
                // Setting ValidInput also redraws the error highlighting and can push the value to
                // NumberBox.
                ValidInput = m_parser.IsValidExpression();

            }

            // Reset cursor if requested
            if (m_resetCursor)
            {
                SelectionStart = Text.Length;
                m_resetCursor = false;
            }

            // Reset any error notice
            ResetErrorNotice();

            // Done pausing
            PauseTextChanged = false;
        }

        /// <summary>
        /// Increases the value in the text box by the increment
        /// </summary>
        public void IncreaseValue(int numTimesToIncrease = 1)
        {
            ResetErrorNotice();
            m_needsReeval = true;
            // The step is added to the evaluated expression and then clamped. With Increment 0.5
            // and a count of 3, the value moves by 1.5. Invalid input is not stepped.
            Evaluate(Increment * numTimesToIncrease);
        }

        /// <summary>
        /// Decreases the value in the text box by the increment
        /// </summary>
        public void DecreaseValue(int numTimesToDecrease = 1)
        {
            ResetErrorNotice();
            m_needsReeval = true;
            Evaluate(-Increment * numTimesToDecrease);
        }

        /// <summary>
        /// Evaluates the given text and updates the text box appropriately
        /// </summary>
        /// <param name="valOffset">Indicats an increment or a described offset</param>
        private void Evaluate(decimal valOffset = 0.0M)
        {
            // Nothing happens on invalid input or when nothing has changed, so repeated reads of
            // Value are cheap and keep the text as it is.
            if (ValidInput && m_needsReeval)
            {
                m_needsReeval = false;
                bool hasError = false;
                if (TypeOfUnits == UnitType.Distance)
                {
                    // For distances, the numeric result and the parser's units are kept, and the
                    // text is rebuilt as the number plus those units. The offset is in the same
                    // units as the result.
                    double wholeValue = m_parser.EvaluateExpression(out hasError, false) + (double)valOffset;

                    // Check the whole value if it is an error or not
                    if (!hasError)
                    {
                        // Restore cursor
                        m_resetCursor = true;

                        // Get the value without any units and set the new lastValue
                        wholeValue = ValidateBounds(wholeValue);
                        // The clamped value is what gets stored. An out-of-range entry is replaced
                        // by the limit in both m_lastEval and the text, and a warning is shown.
                        m_lastEval = (decimal)wholeValue;

                        // Get the value without any units
                        Text = FormatDouble(wholeValue) + m_parser.GetExpressionUnits();
                    }
                }
                else
                {
                    // The true argument here and the false for Distance differ in how
                    // EvaluateExpression treats the expression; in both cases the result is then
                    // clamped, stored and formatted.
                    double wholeValue = m_parser.EvaluateExpression(out hasError, true) + (double)valOffset;
                    if (!hasError)
                    {
                        // Restore cursor
                        m_resetCursor = true;

                        // Get the value without any units and set the new lastValue
                        wholeValue = ValidateBounds(wholeValue);
                        m_lastEval = (decimal)wholeValue;

                        if (TypeOfUnits == UnitType.Angle)
                        {
                            Text = FormatDouble(wholeValue) + "°";
                        }
                        else if (TypeOfUnits == UnitType.Percent)
                        {
                            Text = FormatDouble(wholeValue) + "%";
                        }
                        else if (TypeOfUnits == UnitType.Integer)
                        {
                            // Integer values are truncated toward zero, so 2.9 shows as 2 and -2.9
                            // as -2. m_lastEval still holds the unrounded value.
                            Text = FormatInt(wholeValue);
                        }
                        else
                        {
                            Text = FormatDouble(wholeValue);
                        }
                    }
                }

                if (hasError)
                {
                    SetError(CommandStrings.UIUnitTextBox_EvalError);
                }
            }

            // Restore cursor
            if (m_resetCursor)
            {
                SelectionStart = Text.Length;
                m_resetCursor = false;
            }
        }

        /// <summary>
        /// Validates the inputed values are within the current allowable range
        /// </summary>
        /// <param name="val">the value previously read</param>
        /// <returns>The value within a valid range</returns>
        private double ValidateBounds(double val)
        {
            // Get the value without any units
            double validatedVal = val;

            double minimum = (double)Minimum;
            double maximum = (double)Maximum;
            if (val < minimum)
            {
                validatedVal = minimum;
                // Clamping gives a warning, not an error. The input stays valid and the value is
                // replaced by the limit.
                SetWarning(CommandStrings.UIUnitTextBox_WarnLower);
            }
            else if (val > maximum)
            {
                validatedVal = maximum;
                SetWarning(CommandStrings.UIUnitTextBox_WarnHigher);
            }

            return validatedVal;
        }

        /// <summary>
        /// Formats the double value to the required number of decimal places
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string FormatDouble(double val)
        {
            int actualDec = 1;
            // 10 to the power DecimalPlaces. With the default of 3 this gives 1000. With large
            // DecimalPlaces the int overflows.
            for (int i = 0; i < DecimalPlaces; i++)
            {
                actualDec *= 10;
            }

            // Compensate for roundoff errors of
            // numbers that are near displayed value
            if (val > 0.0)
            {
                // A small nudge away from zero before truncating, so a value stored just below
                // what is shown, like 2.4999999, shows as 2.5 rather than 2.499 with 3 places.
                val += IwMath.EffectiveZeroSquareRoot * 10.0;
            }
            else if (val < 0.0)
            {
                val -= IwMath.EffectiveZeroSquareRoot * 10.0;
            }

            // Truncates rather than rounds: 1.23456 with 3 places becomes 1234.56, then 1234, then
            // 1.234.
            return (System.Math.Truncate(val * actualDec) / actualDec).ToString();
        }

        /// <summary>
        /// Formats the double value into an int
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string FormatInt(double val)
        {
            return ((int)val).ToString();
        }

        /// <summary>
        /// Sets the text of the control without updating the textbox
        /// </summary>
        /// <param name="text"></param>
        private void SetTextWithoutUpdate(string text)
        {
            // The pause is cleared by the next UpdateText, which the Text assignment triggers
            // through TextChanged.
            PauseTextChanged = true;
            Text = text;
        }

        /// <summary>
        /// Clears any error display within the number box
        /// </summary>
        private void ResetErrorNotice()
        {
            if (NumberBox != null)
            {
                NumberBox.ResetErrorNotice();
            }
        }

        /// <summary>
        /// Sets the Warning display within the number box (does nothing if window is null)
        /// </summary>
        /// <param name="warning"></param>
        private void SetWarning(string warning)
        {
            if (NumberBox != null)
            {
                NumberBox.SetWarning(warning);
            }
        }

        /// <summary>
        /// Sets the Error display within the number box (does nothing if window is null)
        /// </summary>
        /// <param name="error"></param>
        private void SetError(string error)
        {
            if (NumberBox != null)
            {
                NumberBox.SetError(error);
            }
        }

        /// <summary>
        /// Forces the next value that will be set to be the given value
        /// </summary>
        /// <param name="value"></param>
        public void ForceNextSetValue(decimal value)
        {
            // Clears the guard so the assignment below always reaches the text update, even while
            // this box is pushing to NumberBox.
            m_ignoreNextSetValue = false;
            Value = value;
        }

        /// <summary>
        /// Highlights syntax errors in the text box
        /// </summary>
        public void HighlightSyntaxErrors()
        {
            // Guards against the TextChanged calls caused by the selection changes below.
            m_selectingText = true;

            int selectStart = SelectionStart;
            int selectLength = SelectionLength;

            // Deselect all and reset the color
            int textLength = Text.Length;
            Select(0, textLength);
            // Every character is first reset to the normal color, so old error marks are cleared
            // before the new ones are drawn.
            SelectionColor = ForeColor;

            Tokenizer parser = m_parser;
            IwTArray<int> errorIndices = parser.ErrorIndices;
            IwTArray<IwExtent1d> errorRanges = parser.TokenRanges;

            //select and highlight the colors
            for (int i = 0; i < errorIndices.Size; i++)
            {
                // ErrorIndices are token indices, and TokenRanges maps each token to its character
                // range, from Min up to but not including Max.
                IwExtent1d localRange = errorRanges[errorIndices[i]];
                int start = (int)localRange.Min;
                int length = (int)localRange.Max - start;
                Select(start, length);
                SelectionColor = ErrorForeColor;
            }

            // Restores the user's selection and caret, which the highlighting moved.
            Select(selectStart, selectLength);
            m_selectingText = false;
        }

        /// <summary>
        /// Inserts a parenthesis if the parser is allowed to insert parenthesis
        /// </summary>
        public void InsertParenthesis()
        {
            if (!m_blockParenInsertion)
            {
                Tokenizer parser = m_parser;
                Dictionary<int, Token> parenMap = parser.ParenIndices;

                // The keys are token indices. Each value tells which side is missing its matching
                // paren.
                int[] couplingIndicies = parenMap.Keys.ToArray();
                int numParenIndices = parenMap.Count;
                IwTArray<IwExtent1d> tokenRanges = parser.TokenRanges;
                for (int i = 0; i < numParenIndices; i++)
                {
                    // Go to the end of the token
                    int nextIndex = (int)tokenRanges[couplingIndicies[i]].Max;
                    Token parenType = parenMap[couplingIndicies[i]];

                    if ((parenType & Token.RParen) != 0)
                    {
                        // A right paren with no match gets a "(" inserted without reparsing. This
                        // shifts the later text by one character, but the stored token ranges are
                        // not updated.
                        SetTextWithoutUpdate(Text.Insert(nextIndex, "("));
                        ++nextIndex;
                    }
                    if ((parenType & Token.LParen) != 0)
                    {
                        // This insertion is a normal text change, so it is reparsed through
                        // TextChanged.
                        Text = Text.Insert(nextIndex, ")");
                    }

                    SelectionStart = nextIndex;
                }
            }
            else
            {
                // The block lasts for one call only.
                m_blockParenInsertion = false;
            }
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Prior to initialization of this control
        /// </summary>
        public void BeginInit()
        {

        }

        /// <summary>
        /// Post initialization of this control
        /// </summary>
        public void EndInit()
        {
            // Forces single-line input after the designer sets properties, so Enter and pasted
            // text do not create extra lines. UpdateText still removes a leading or trailing
            // newline.
            WordWrap = false;
            Multiline = false;
            Margin = new Padding(3, 0, 0, 0);
        }

        #endregion
    }
}
