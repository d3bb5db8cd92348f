/*
 * Turns one captured text block of motor telemetry into chart series and state annotations for two
 * motors, redraws the "free" chart, and can write the raw text to a log file. Process_Free_Block
 * reads the shared `_block` buffer line by line. For each motor it collects six values into one
 * sample, and it keys state lines by the index of the sample they arrive before. It stores the
 * results in the form fields slistStateMachineFree and htSeriesFree. It then calls
 * clear2DPlotFree, draw2DPlotFree and draw2DAnnotFree through Invoke. Controls are read and
 * written through Invoke, except the logging check box and tbStatus's own Invoke.
 */
using ZendaLor.DataEntities;
using ZendaLor.Managers;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        #region Process_Free_Block

        /// <summary>
        /// Parses `_block` in three stages: fill the series and annotation tables, publish them to
        /// the fields and redraw, then optionally append the raw text to a log. writeToFile must be
        /// a boxed bool, because it is unboxed with a cast at the logging check. A sample for motor
        /// j is added only once all six of its values have been parsed. That check runs at the
        /// start of the following line. So "M1:Pos-ist,5", "M1:Pos-dem,…", …, "M1:D-ist,…" are
        /// plotted when the next line is processed. A trailing '\n' yields a final empty line,
        /// which lets the last sample through.
        /// </summary>
        void Process_Free_Block(object writeToFile)
        {
            // The file string
            string retBuffer = new string(_block);

            // Split it into an array of lines
            string[] lines = retBuffer.Split('\n');

            // Collects the text between the first and second '#' of every line containing ":#",
            // one entry per line, for display in tbVarsFree.
            string extraDataFree = string.Empty;

            #region Variables

            // Stays NaN until the first Pos-ist line of either motor is read. Only its NaN state
            // is tested later, and it gates parsing of every other value for both motors.
            double _firstPos = double.NaN;

            // Series Pos Free
            double[] _time = new double[2];
            // Each two-element array holds the most recent value per motor, index 0 for Motor1 and
            // 1 for Motor2. The later casts (MotorNummer)j rely on that mapping. _time counts
            // committed samples per motor and is the X value of the time-based series.
            double[] _pos = new double[2];
            // Series Pos-D Free
            double[] _posDem = new double[2];
            // Series V-ist Free
            double[] _vIst = new double[2];
            // Series V-soll Free
            double[] _vSoll = new double[2];
            // Series D-ist Free
            double[] _dIst = new double[2];
            // Series I Free
            double[] _current = new double[2];

            // The text box is read on its owning thread via Invoke. Text that does not parse as an
            // int leaves currAvg at 0.
            int.TryParse((string)this.Invoke(new Func<string>(() => this.tbCurrAvg.Text)), out int currAvg);

            // One flag per value and motor, set when that value is parsed. All six must be true
            // before a sample is added, and all six are cleared afterwards.
            bool[] _ok_pos = new bool[2];
            bool[] _ok_posDem = new bool[2];
            bool[] _ok_current = new bool[2];
            bool[] _ok_vIst = new bool[2];
            bool[] _ok_vSoll = new bool[2];
            bool[] _ok_dIst = new bool[2];

            //Series 2D Pos Free
            var _series2DPosIst_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SeriePosIstColor,
                    Name = "M1:Position Aktuell",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SeriePosIstColor,
                    Name = "M2:Position Aktuell",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]", X_AxisName = "Zeit, x25ms" }
                } }
            };
            //Series 2D Pos-D Free
            var _series2DPosDem_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SeriePosDemColor,
                    Name = "M1:Position Demand",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos-D, [mm]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SeriePosDemColor,
                    Name = "M2:Position Demand",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos-D, [mm]", X_AxisName = "Zeit, x25ms" }
                } }
            };
            //Series 2D I Free
            var _series2DCurrent_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieCurrentColor,
                    Name = "M1:Strom",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieCurrentColor,
                    Name = "M2:Strom",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]", X_AxisName = "Zeit, x25ms" }
                } }
            };
            //Series 2D V-ist Free
            var _series2DVist_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieVistColor,
                    Name = "M1:Geschwindigkeit-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieVistColor,
                    Name = "M2:Geschwindigkeit-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]", X_AxisName = "Zeit, x25ms" }
                } }
            };
            //Series 2D V-soll Free
            var _series2DVsoll_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieVsollColor,
                    Name = "M1:Geschwindigkeit-Soll",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieVsollColor,
                    Name = "M2:Geschwindigkeit-Soll",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]", X_AxisName = "Zeit, x25ms" }
                } }
            };
            //Series 2D D-ist Free
            var _series2DDist_F = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieDistColor,
                    Name = "M1:Drehmoment-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]", X_AxisName = "Zeit, x25ms" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieDistColor,
                    Name = "M2:Drehmoment-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]", X_AxisName = "Zeit, x25ms" }
                } }
            };

            //Series 2D Pos
            var _series2DPosIst = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SeriePosIstColor,
                    Name = "M1:Position Aktuell",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SeriePosIstColor,
                    Name = "M2:Position Aktuell",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]", X_AxisName = "Position, [mm]" }
                } }
            };
            //Series 2D Pos-D
            var _series2DPosDem = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SeriePosDemColor,
                    Name = "M1:Position Demand",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos-D, [mm]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SeriePosDemColor,
                    Name = "M2:Position Demand",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos-D, [mm]", X_AxisName = "Position, [mm]" }
                } }
            };
            //Series 2D I Pos
            var _series2DCurrent = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieCurrentColor,
                    Name = "M1:Strom",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieCurrentColor,
                    Name = "M2:Strom",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]", X_AxisName = "Position, [mm]" }
                } }
            };
            //Series 2D V-ist
            var _series2DVist = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieVistColor,
                    Name = "M1:Geschwindigkeit",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V-ist, [mm/s]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieVistColor,
                    Name = "M2:Geschwindigkeit",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V-ist, [mm/s]", X_AxisName = "Position, [mm]" }
                } }
            };
            //Series 2D V-soll
            var _series2DVsoll = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieVsollColor,
                    Name = "M1:Geschwindigkeit-Soll",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V-soll, [mm/s]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieVsollColor,
                    Name = "M2:Geschwindigkeit-Soll",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "V-soll, [mm/s]", X_AxisName = "Position, [mm]" }
                } }
            };
            //Series 2D D-ist
            var _series2DDist = new SortedList<MotorNummer, Series>()
            {
                { MotorNummer.Motor1, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M1SerieDistColor,
                    Name = "M1:Drehmoment-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]", X_AxisName = "Position, [mm]" }
                } },
                { MotorNummer.Motor2, new Series()
                {
                    ChartType = SeriesChartType.FastLine,
                    Color = _settingsForm.Settings.M2SerieDistColor,
                    Name = "M2:Drehmoment-Ist",
                    Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]", X_AxisName = "Position, [mm]" }
                } }
            };

            #endregion

            // Any parse or format exception stops the parsing of the remaining lines and shows a
            // message. The series and annotations built up to that point are still stored and
            // drawn below.
            try
            {
                // Rebuilt on every call. For each motor, the Hashtable key is the int sample index
                // and the value is a List<AnnotEntry> of all state lines seen before that sample.
                slistStateMachineFree = new SortedList<MotorNummer, Hashtable>() {
                                                       {MotorNummer.Motor1, new Hashtable() },
                                                       {MotorNummer.Motor2, new Hashtable() }
                                                    };
                // Number of samples added so far per motor. A state line is attached to the index
                // the next sample will get.
                int[] _sampleIdx = new int[2];

                // Lines are split on '\n' only, so CRLF input leaves a '\r' at line ends.
                // double.Parse accepts it as trailing white space. The sections below are not
                // exclusive, so one line can feed several of them.
                foreach (string line in lines)
                {
                    #region Startposition

                    // Sets the field _startpos, which later Pos-dem values are offset by. Pos-dem
                    // lines that come before this line, or blocks without it, use whatever
                    // _startpos already holds.
                    if (line.Contains(":EndZu,"))
                    {
                        string[] split = line.Split(',');

                        // Exactly one comma is required; for example "M1:EndZu,12.5" gives
                        // _startpos = 12.5. Any other count aborts parsing through the catch
                        // below.
                        if (split.Length != 2)
                        {
                            throw new Exception("EndPos Zu Daten Format ist falsch: " + line);
                        }

                        _startpos = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);

                        _crosshair_pos_ena = true;
                    }

                    #endregion

                    #region Statemachine

                    // AB State Motor
                    if (line.Contains("M1:AB_STATE") || line.StartsWith("AB_STATE"))
                    {
                        // A bare "AB_STATE" line with no motor prefix is treated as a Motor1
                        // state.
                        var act = new AnnotEntry() { Type = AnnotEntryType.SM_Motor, Data = line };

                        // Several state lines before the same sample share one list under that
                        // index.
                        if (slistStateMachineFree[MotorNummer.Motor1].ContainsKey(_sampleIdx[0]))
                        {
                            (slistStateMachineFree[MotorNummer.Motor1][_sampleIdx[0]] as List<AnnotEntry>).Add(act);
                        }
                        else
                        {
                            slistStateMachineFree[MotorNummer.Motor1].Add(_sampleIdx[0], new List<AnnotEntry>() { act });
                        }
                    }
                    // Motor2 states are keyed by Motor2's own sample count, which can differ from
                    // Motor1's.
                    if (line.Contains("M2:AB_STATE"))
                    {
                        var act = new AnnotEntry() { Type = AnnotEntryType.SM_Motor, Data = line };

                        if (slistStateMachineFree[MotorNummer.Motor2].ContainsKey(_sampleIdx[1]))
                        {
                            (slistStateMachineFree[MotorNummer.Motor2][_sampleIdx[1]] as List<AnnotEntry>).Add(act);
                        }
                        else
                        {
                            slistStateMachineFree[MotorNummer.Motor2].Add(_sampleIdx[1], new List<AnnotEntry>() { act });
                        }
                    }
                    // AB State DALRAVEL
                    if (
                        line.StartsWith("DI:") || line.StartsWith("IO:") || line.StartsWith("APP:") ||
                        line.StartsWith("PC:") || line.StartsWith("VT:") || line.StartsWith("TF:") ||
                        line.StartsWith("CAN:") || line.StartsWith("MV:") || line.StartsWith("IR:")
                        )
                    {
                        // Application-level state lines go into both motors' tables at each
                        // motor's current sample index, sharing the same AnnotEntry instance.
                        var act = new AnnotEntry() { Type = AnnotEntryType.SM_DalraVel, Data = line };

                        if (slistStateMachineFree[MotorNummer.Motor1].ContainsKey(_sampleIdx[0]))
                        {
                            (slistStateMachineFree[MotorNummer.Motor1][_sampleIdx[0]] as List<AnnotEntry>).Add(act);
                        }
                        else
                        {
                            slistStateMachineFree[MotorNummer.Motor1].Add(_sampleIdx[0], new List<AnnotEntry>() { act });
                        }

                        if (slistStateMachineFree[MotorNummer.Motor2].ContainsKey(_sampleIdx[1]))
                        {
                            (slistStateMachineFree[MotorNummer.Motor2][_sampleIdx[1]] as List<AnnotEntry>).Add(act);
                        }
                        else
                        {
                            slistStateMachineFree[MotorNummer.Motor2].Add(_sampleIdx[1], new List<AnnotEntry>() { act });
                        }
                    }

                    #endregion

                    // j = 0 handles "M1:" lines and j = 1 handles "M2:" lines. The commit check
                    // comes first, so a sample is added before the current line's values can
                    // overwrite it.
                    for (int j = 0; j < 2; j++)
                    {
                        #region 2D Pos Daten

                        // If a value arrives twice before the set is complete, the later value
                        // wins and the earlier one is never plotted.
                        if (_ok_pos[j] && _ok_vIst[j] && _ok_vSoll[j] && _ok_current[j] && _ok_posDem[j] && _ok_dIst[j])
                        {

                            //X-axis
                            _series2DPosIst_F[(MotorNummer)j].Points.AddXY(_time[j], _pos[j]);
                            // Time-based set: every quantity is plotted against the sample
                            // counter.
                            _series2DPosDem_F[(MotorNummer)j].Points.AddXY(_time[j], _posDem[j]);
                            _series2DVist_F[(MotorNummer)j].Points.AddXY(_time[j], _vIst[j]);
                            _series2DVsoll_F[(MotorNummer)j].Points.AddXY(_time[j], _vSoll[j]);
                            _series2DCurrent_F[(MotorNummer)j].Points.AddXY(_time[j], _current[j]);
                            _series2DDist_F[(MotorNummer)j].Points.AddXY(_time[j], _dIst[j]);

                            // Advances only on a complete sample, so the X axis counts samples,
                            // not lines.
                            _time[j]++;

                            //X-axis
                            _series2DPosIst[(MotorNummer)j].Points.AddXY(_pos[j], _pos[j]);
                            // Position-based set: each quantity is plotted against the actual
                            // position. Pos-ist against itself therefore gives a diagonal line.
                            _series2DPosDem[(MotorNummer)j].Points.AddXY(_pos[j], _posDem[j]);
                            _series2DVist[(MotorNummer)j].Points.AddXY(_pos[j], _vIst[j]);
                            _series2DVsoll[(MotorNummer)j].Points.AddXY(_pos[j], _vSoll[j]);
                            _series2DCurrent[(MotorNummer)j].Points.AddXY(_pos[j], _current[j]);
                            _series2DDist[(MotorNummer)j].Points.AddXY(_pos[j], _dIst[j]);

                            // From here on, state lines for this motor are attached to the next
                            // sample.
                            _sampleIdx[j]++;

                            // All flags are cleared together so the next sample needs six fresh
                            // values.
                            _ok_pos[j] = _ok_vIst[j] = _ok_vSoll[j] = _ok_current[j] = _ok_posDem[j] = _ok_dIst[j] = false;
                        }

                        // Pos-ist is parsed even before _firstPos is set, because that is what
                        // sets it. Lines with a comma count other than one are skipped here
                        // instead of raising an error.
                        if (line.Contains("M" + (j + 1) + ":Pos-ist,"))
                        {
                            string[] split = line.Split(',');

                            if (split.Length == 2)
                            {
                                // Records the first position seen for either motor. This opens the
                                // gate for all other values.
                                if (double.IsNaN(_firstPos))
                                {
                                    _firstPos = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                // Passes whenever the parsed text was a number other than NaN. A
                                // literal "NaN" keeps the gate closed.
                                if (!double.IsNaN(_firstPos))
                                {
                                    _pos[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                    _ok_pos[j] = true;
                                }
                            }
                        }

                        // Until a Pos-ist line has been read, Pos-dem, current, velocity and D-ist
                        // lines are ignored for both motors.
                        if (!double.IsNaN(_firstPos))
                        {
                            // The else-if chain assigns each line to at most one of these values
                            // per motor.
                            if (line.Contains("M" + (j + 1) + ":Pos-dem,"))
                            {
                                string[] split = line.Split(',');

                                if (split.Length != 2)
                                {
                                    throw new Exception("Pos-D Daten Format ist falsch: " + line);
                                }

                                // Demand position is made relative to _startpos; for example,
                                // Pos-dem 110.0 with EndZu 10.0 gives 100.0. Actual position is
                                // not offset.
                                _posDem[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos;
                                _ok_posDem[j] = true;
                            }

                            else if (line.Contains("M" + (j + 1) + ":IEnd-mA,"))
                            {
                                string[] split = line.Split(',');

                                if (split.Length != 2)
                                {
                                    throw new Exception("IEnd-mA Daten Format ist falsch: " + line);
                                }

                                // Current is taken from the "IEnd-mA" line, and the axis is
                                // labelled in mA.
                                _current[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                _ok_current[j] = true;
                            }

                            else if (line.Contains("M" + (j + 1) + ":V-ist,"))
                            {
                                string[] split = line.Split(',');

                                if (split.Length != 2)
                                {
                                    throw new Exception("V-ist Daten Format ist falsch: " + line);
                                }

                                _vIst[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                _ok_vIst[j] = true;
                            }

                            else if (line.Contains("M" + (j + 1) + ":V-soll,"))
                            {
                                string[] split = line.Split(',');

                                if (split.Length != 2)
                                {
                                    throw new Exception("V-soll Daten Format ist falsch: " + line);
                                }

                                _vSoll[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                _ok_vSoll[j] = true;
                            }
                            else if (line.Contains("M" + (j + 1) + ":D-ist,"))
                            {
                                string[] split = line.Split(',');

                                if (split.Length != 2)
                                {
                                    throw new Exception("D-ist Daten Format ist falsch: " + line);
                                }

                                _dIst[j] = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                                _ok_dIst[j] = true;
                            }
                        }

                        #endregion
                    }

                    //M1ctrl Variables
                    if (line.Contains(":#"))
                    {
                        // The ":#" test guarantees at least one '#', so split[1] exists. For
                        // example, "M1:#Kp=5" contributes "Kp=5".
                        string[] split = line.Split('#');

                        extraDataFree += (split[1] + Environment.NewLine);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown. Parsing stops, but publishing and drawing continue.
                MessageBox.Show("Ein Fehler ist aufgetretten:" + Environment.NewLine + Environment.NewLine + "\"" + ex.Message + "\"", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            // Replaced on every call. In each Point key, X = 0 selects the time-based set and X =
            // 1 the position-based set. Y selects the quantity: 0 Pos-ist, 1 Pos-dem, 2 current, 3
            // V-ist, 4 V-soll, 5 D-ist. The current sits before the velocities in this order.
            htSeriesFree = new Hashtable();
            htSeriesFree.Add(new Point(0, 0), _series2DPosIst_F); htSeriesFree.Add(new Point(0, 1), _series2DPosDem_F); htSeriesFree.Add(new Point(0, 2), _series2DCurrent_F);
            htSeriesFree.Add(new Point(0, 3), _series2DVist_F); htSeriesFree.Add(new Point(0, 4), _series2DVsoll_F); htSeriesFree.Add(new Point(0, 5), _series2DDist_F);

            htSeriesFree.Add(new Point(1, 0), _series2DPosIst); htSeriesFree.Add(new Point(1, 1), _series2DPosDem); htSeriesFree.Add(new Point(1, 2), _series2DCurrent);
            htSeriesFree.Add(new Point(1, 3), _series2DVist); htSeriesFree.Add(new Point(1, 4), _series2DVsoll); htSeriesFree.Add(new Point(1, 5), _series2DDist);


            // Runs synchronously on the UI thread. It shows the '#' variables, clears the chart,
            // draws each checked motor with the current X/Y1/Y2 combo box selections, and then
            // draws the annotations.
            this.Invoke(new MethodInvoker(delegate
            {
                tbVarsFree.Text = extraDataFree;
                clear2DPlotFree();
                if (chkMotor1.Checked)
                {
                    draw2DPlotFree(MotorNummer.Motor1, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);
                }
                if (chkMotor2.Checked)
                {
                    draw2DPlotFree(MotorNummer.Motor2, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);
                }
                draw2DAnnotFree();
            }));

            // writeToFile is unboxed here, so a null or non-bool argument throws at this point.
            // The check box is read without Invoke.
            if (chkEnableLogging.Checked && (bool)writeToFile)
            {
                // The counter persists across calls and is padded to four digits, e.g. 7 becomes
                // "0007". Values over 9999 keep all their digits.
                filenum++;

                string idline = string.Empty;
                // Only in VirtualCOM mode is the port name added, which requires _dataLogger to be
                // a SerialPortManager.
                if (_comMode == ComMode.VirtualCOM)
                {
                    idline = "_" + ((SerialPortManager)_dataLogger).LastPortName;
                }

                // Builds a relative path of the form
                // yyyyMMdd\HH\DalraVel_LOG{_port}_{mmss}_{nnnn}.txt. DateTime.Now is read
                // separately for each part, so the parts can straddle a minute or hour boundary.
                string filepath = Path.Combine(
                        DateTime.Now.ToString("yyyyMMdd"),
                        DateTime.Now.ToString("HH"), string.Format("DalraVel_LOG{0}_{1}_{2}.txt",
                        idline,
                        DateTime.Now.ToString("mmss"),
                        filenum.ToString().PadLeft(4, '0')));

                // The relative path is placed under the configured output directory.
                string path = Path.Combine(_settingsForm.Settings.DatalogsOutputDir, filepath);

                FileInfo fi = new FileInfo(path);

                try
                {
                    // Creates the date and hour folders as needed; existing folders are left as
                    // they are.
                    fi.Directory.Create();

                    // The relative path is reported before the write is attempted.
                    tbStatus.Invoke(new MethodInvoker(delegate
                    {
                        tbStatus.AppendText(filepath + Environment.NewLine);
                    }));

                    // Writes the unparsed block text as received. If a file with the same name
                    // already exists, the text is appended to it.
                    File.AppendAllText(path, retBuffer);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // IO and access errors are reported in the status box. Any other exception
                    // type from this block is ignored by the empty catch below.
                    tbStatus.Invoke(new MethodInvoker(delegate
                    {
                        tbStatus.AppendText("* Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                    }));
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
