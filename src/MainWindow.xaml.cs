/*
 * Draws a particle confined between two rigid walls on three tabs: energy-level lines, the
 * wavefunction curve and the probability-density curve. Radio buttons pick one quantum number and
 * check boxes pick a set of states to superpose; the superpose flag decides which set is visible.
 * The fields primaryN, superpose and t are shared by all handlers. Most handlers reset t and
 * redraw the active tab through DispWf or DispProb. A timer advances t and redraws only while
 * running.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;



namespace RigidWall {
    public partial class MainWindow : Window {

        /// <summary>
        /// Built in the constructor and started or stopped only through T_checked, by setting
        /// IsEnabled.
        /// </summary>
        private DispatcherTimer dispatcherTimer = null;
        
        /// <summary>
        /// Index i stands for quantum number i+1 in all three arrays.
        /// </summary>
        RadioButton[] radio = new RadioButton[20];
        CheckBox[] check = new CheckBox[20];
        Line[] lineE = new Line[20];
        /// <summary>
        /// Kept between 1 and 20, because it is always used as the index primaryN-1.
        /// </summary>
        private int primaryN = 1;  // 主要な量子数
        /// <summary>
        /// When false, SetRadiosChecks shows the radio buttons; when true, it shows the check
        /// boxes.
        /// </summary>
        private bool superpose = false;

        /// <summary>
        /// Dimensionless time used by WftR and WftI; it grows by dt on each timer tick and handlers
        /// reset it to 0.
        /// </summary>
        float t;
        /// <summary>
        /// Pixel columns of the left and right walls; x from 0 to 1 maps linearly between them,
        /// e.g. x=0.5 gives 30+200*0.5=130.
        /// </summary>
        private int x0 = 30;
        private int x1 = 230;

        /// <summary>
        /// One collection reused by DispWf and DispProb; each clears it, refills it, then assigns
        /// it to its polyline.
        /// </summary>
        PointCollection pnts = new PointCollection();
        /// <summary>
        /// With ticks every 40 ms, t grows by 0.05 per second, so the n=1 phase (1+2)t advances
        /// 0.15 radians per second.
        /// </summary>
        private float dt = 0.002f;


        public MainWindow() {
            InitializeComponent();

            for (int i = 0; i < 20; i++) {
                radio[i] = new RadioButton();
                // Gives "1" to "20"; radioButton_Changed parses this text back into primaryN, so
                // the content must stay a plain number.
                radio[i].Content = (i+1).ToString("##");
                radio[i].TabIndex = 100 + i;
                // Radios and check boxes get identical margins and sit on top of each other, so
                // only one set may be visible at a time.
                radio[i].Margin = new Thickness(8, 20 * i + 8, 0, 0);
                radio[i].Checked += new RoutedEventHandler(radioButton_Changed);
                groupGrid.Children.Add(radio[i]);
            }
            for (int i = 0; i < 20; i++) {
                check[i] = new CheckBox();
                check[i].Content = (i + 1).ToString("##");
                check[i].TabIndex = 200 + i;
                check[i].Margin = new Thickness(8, 20 * i + 8, 0, 0);
                // Both Checked and Unchecked redraw, so removing a state from the superposition
                // updates the curve too.
                check[i].Checked += new RoutedEventHandler(checkBox_Changed);
                check[i].Unchecked += new RoutedEventHandler(checkBox_Changed);
                groupGrid.Children.Add(check[i]);
            }
            SetRadiosChecks();

            float y;
            for (int i = 0; i < 20; i++) {
                // Level height follows n squared, like the energy: n=1 gives about 179.6 and n=20
                // gives 180-400/2.3, about 6.1, near the top.
                y = 180f - (i+1) * (i+1) / 2.3f;
                lineE[i] = new Line();
                lineE[i].X1 = x0;
                lineE[i].Y1 = y;
                lineE[i].X2 = x1;
                lineE[i].Y2 = y;
                if (i + 1 == primaryN) {
                    lineE[i].Stroke = Brushes.Red;
                } else {
                    lineE[i].Stroke = Brushes.Pink;
                }
                canvas1.Children.Add(lineE[i]);
            }
            // Two vertical black lines at x0 and x1 mark the walls, spanning canvas heights 0 to
            // 180.
            Line line0 = new Line();
            line0.X1 = x0;
            line0.Y1 = 0;
            line0.X2 = x0;
            line0.Y2 = 180;
            line0.Stroke = Brushes.Black;
            canvas1.Children.Add(line0);
            line0 = new Line();
            line0.X1 = x1;
            line0.Y1 = 0;
            line0.X2 = x1;
            line0.Y2 = 180;
            line0.Stroke = Brushes.Black;
            canvas1.Children.Add(line0);

            dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 40);  // dt は 1/25 秒
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            // One 60% ScaleTransform instance is shared by the four option check boxes.
            ScaleTransform scale = new ScaleTransform(0.6, 0.6);
            checkBoxS.RenderTransform = scale;
            checkBoxT.RenderTransform = scale;
            checkBoxS2.RenderTransform = scale;
            checkBoxT2.RenderTransform = scale;
        }

        /// <summary>
        /// If radio[0] is already checked, setting IsChecked again raises no Checked event.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            primaryN = 1;
            radio[0].IsChecked = true;
        }

        private void menuHelp_Click(object sender, RoutedEventArgs e) {
            string ss = @"● 剛体壁ポテンシャルとは

粒子がどのように大きなエネルギーを持って衝突しても跳ね返されてしまうような壁に対応する。

両端にこのような壁がある場合の，粒子の量子論的な運動を考える。
この粒子の波動関数は，両端が固定されえた弦の振動の変位によく似ており，
主量子数nの状態は，（振動数は異なるが）弦のn倍振動に対応する。

●　このシミュレーションでは

波動関数は，本来複素数であるが，その実数部だけを表示している。

エネルギーが決まった定常状態の波動関数は，エネルギーに応じた振動数で振動するが，存在確率は時間によらない。
しかし，エネルギーが異なる状態の波動関数を重ね合わせると，存在確率も時間とともに変化するようになることが観察できる。

状態の重ね合わせは，それぞれの波動関数の振幅や位相を自由に選んで行えるが，ここでは，その中の特定の１つだけを示している。

なお，古典論（ニュートン力学）は，nが非常に大きい状態の重ね合わせに対応する。";
            MessageBox.Show(ss, "説明", MessageBoxButton.OK);
        }

        private void menuEnd_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        // 定常状態のｎの波動関数（無次元量）
        private double Wf(int n, double x) {
            return Math.Sin(n * Math.PI * x);
        }
        /// <summary>
        /// Together with WftI this is the phase factor exp(-i(n*n+2)t); e.g. n=1 at t=0.5 gives
        /// cos(1.5), about 0.07.
        /// </summary>
        private double WftR(int n) {//((n n + 2) t)
            return Math.Cos((n * n + 2) * t);
        }
        private double WftI(int n) {
            return -Math.Sin((n * n + 2) * t);
        }


        /// <summary>
        /// Samples 201 points, x stepping by 1/200, and plots 80 pixels per unit above or below y0.
        /// Without superposition it plots Wf for primaryN, times its real phase factor when the
        /// time box is on. With superposition it sums the checked states and divides by how many
        /// are checked.
        /// </summary>
        private void DispWf() {
            int bairitsu = 200;  // x=1が，200ピクセルに対応
            int y0 = 100;   // y=0が，100ピクセルに対応
            
            double x, y, xPixel, yy;  // xは，0～1
            pnts.Clear();
            if (checkBoxS.IsChecked == false) {   //------------重ね合わせてない
                for (int i = 0; i <= bairitsu; i++) {
                    x = (float)(i) / bairitsu;
                    y = Wf(primaryN, x);
                    if (checkBoxT.IsChecked == true) {
                        y *= WftR(primaryN);
                    }
                    xPixel = x0 + (x1 - x0) * x;
                    pnts.Add(new Point(xPixel, y0 - 80 * y));
                }
            } else {                              //-------------重ね合わせている
                // Counts checked states; it is unrelated to primaryN.
                int n = 0;
                for (int i = 0; i <= bairitsu; i++) {
                    x = (float)(i) / bairitsu;
                    xPixel = x0 + (x1 - x0) * x;
                    yy = 0;
                    n = 0;
                    for (int j = 0; j < 20; j++) {
                        if (check[j].IsChecked == true) {
                            if (checkBoxT.IsChecked == false) {
                                yy += Wf(j + 1, x);
                            } else {
                                yy += Wf(j + 1, x) * WftR(j + 1);
                            }
                            n++;
                        }
                    }
                    // Example: states 1 and 2 checked, time off, x=0.25: (0.707+1)/2 = 0.854, so
                    // the point lands at 100-68.3, about 31.7.
                    pnts.Add(new Point(xPixel, y0 - 80 * yy / n));
                }
            }
            pl1.Points = pnts;
        }

        /// <summary>
        /// Samples 401 points and plots 40 pixels per unit up from y0=180. A single state's squared
        /// sine has no time dependence, so the timer does not change it. For a superposition with
        /// time on, the real and imaginary sums are squared and added, and the cross terms between
        /// different n make the density move. With time off, yi stays 0.
        /// </summary>
        private void DispProb() {
            int bairitsu = 400;  // x=1が，400ピクセルに対応
            int y0 = 180;   // y=0が，180ピクセルに対応
            
            double x, y, xPixel, yy, yr, yi;  // xは，0～1
            pnts.Clear();
            if (checkBoxS2.IsChecked == false) { //-------------重ね合わせてない
                for (int i = 0; i <= bairitsu; i++) {
                    x = (float)(i) / bairitsu;
                    yy = Wf(primaryN, x);
                    y = yy * yy;
                    xPixel = x0 + (x1 - x0) * x;
                    pnts.Add(new Point(xPixel, y0 - 40 * y));
                }
            } else {                               //------------重ね合わせている
                int n;
                for (int i = 0; i <= bairitsu; i++) {
                    x = (float)(i) / bairitsu;
                    xPixel = x0 + (x1 - x0) * x;
                    yr = 0;
                    yi = 0;
                    n = 0;
                    for (int j = 0; j < 20; j++) {
                        if (check[j].IsChecked == true) {
                            if (checkBoxT2.IsChecked == false) {
                                yr += Wf(j + 1, x);
                            } else {
                                yr += Wf(j + 1, x) * WftR(j + 1);
                                yi += Wf(j + 1, x) * WftI(j + 1);
                            }
                            n++;
                        }
                    }
                    // The squared modulus is divided by the count of checked states, not by its
                    // square.
                    y = (yr * yr + yi * yi) / n;
                    pnts.Add(new Point(xPixel, y0 - 40 * y));
                }
            }
            pl2.Points = pnts;
        }
        
        /// <summary>
        /// Resets t, shows the radio or check-box set, and selects the entry for primaryN. In
        /// superpose mode any other boxes that are already checked stay checked.
        /// </summary>
        private void SetRadiosChecks() {
            t = 0;
            if (superpose == false) {
                 for (int i = 0; i < 20; i++) {
                    radio[i].Visibility = Visibility.Visible;
                }
                for (int i = 0; i < 20; i++) {
                    check[i].Visibility = Visibility.Hidden;
                }
                // Setting IsChecked fires radioButton_Changed, which resets t and redraws for the
                // current tab, only when that radio was not checked yet. primaryN must lie between
                // 1 and 20.
                radio[primaryN - 1].IsChecked = true;
            } else {
                for (int i = 0; i < 20; i++) {
                    radio[i].Visibility = Visibility.Hidden;
                }
                for (int i = 0; i < 20; i++) {
                    check[i].Visibility = Visibility.Visible;
                }
                check[primaryN - 1].IsChecked = true;
            }
        }

        /// <summary>
        /// On the energy tab the old level must be set back to pink before primaryN is replaced;
        /// otherwise the previous red line would remain.
        /// </summary>
        private void radioButton_Changed(object sender, EventArgs e) {
            t = 0;
            if (tabControl1.SelectedIndex == 0) {     // エネルギー準位のタブ
                lineE[primaryN-1].Stroke = Brushes.Pink;
                primaryN = Convert.ToInt32(((RadioButton)sender).Content);
                lineE[primaryN-1].Stroke = Brushes.Red;
            } else if (tabControl1.SelectedIndex == 1) {
                primaryN = Convert.ToInt32(((RadioButton)sender).Content);
                DispWf();
            } else {
                primaryN = Convert.ToInt32(((RadioButton)sender).Content);
                DispProb();
            }
        }
        /// <summary>
        /// primaryN becomes the lowest checked number, so leaving superpose mode selects that
        /// state. If no box is checked, primaryN keeps its old value. Changes made on the energy
        /// tab redraw nothing.
        /// </summary>
        private void checkBox_Changed(object sender, EventArgs e) {
            t = 0;
            if (tabControl1.SelectedIndex == 1) {
                for (int i = 0; i < 20; i++) {
                    if (check[i].IsChecked == true) {
                        primaryN = i + 1;
                        break;
                    }
                }
                DispWf();
            } else if (tabControl1.SelectedIndex == 2) {
                for (int i = 0; i < 20; i++) {
                    if (check[i].IsChecked == true) {
                        primaryN = i + 1;
                        break;
                    }
                }
                DispProb();
            }
        }
        
        /// <summary>
        /// The energy tab is not redrawn, but t still advances while the timer runs.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e) {
            t += dt;
            if (tabControl1.SelectedIndex == 1) {
                DispWf();
            } else if (tabControl1.SelectedIndex == 2) {
                DispProb();
            }
        }

        private void S_checked(object sender, RoutedEventArgs e) {
            if (((CheckBox)sender).IsChecked == true) {
                superpose = true;
            } else {
                superpose = false;
            }
            SetRadiosChecks();

            DispWf();
        }

        /// <summary>
        /// Each start or stop restarts the motion from t=0.
        /// </summary>
        private void T_checked(object sender, RoutedEventArgs e) {
            t = 0;
            if (((CheckBox)sender).IsChecked == true) {
                dispatcherTimer.IsEnabled = true;
            } else {
                dispatcherTimer.IsEnabled = false;
            }
        }

        private void S2_checked(object sender, RoutedEventArgs e) {
            if (((CheckBox)sender).IsChecked == true) {
                superpose = true;
            } else {
                superpose = false;
            }
            SetRadiosChecks();

            DispProb();
        }

        /// <summary>
        /// The energy tab always leaves superpose mode and repaints every level line. The other
        /// tabs clear their time box and copy the current superpose flag into their own superpose
        /// box, so that mode carries over between the wavefunction and probability tabs.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (tabControl1.SelectedIndex == 0) {
                superpose = false;
                SetRadiosChecks();
                for (int i = 0; i < 20; i++) {
                    if (i + 1 == primaryN) {
                        lineE[i].Stroke = Brushes.Red;
                    } else {
                        lineE[i].Stroke = Brushes.Pink;
                    }
                }
            } else if (tabControl1.SelectedIndex == 1) {
                checkBoxT.IsChecked = false;
                if (superpose == false) {
                    checkBoxS.IsChecked = false;
                } else {
                    checkBoxS.IsChecked = true;
                }
                SetRadiosChecks();
                DispWf();
            } else {
                checkBoxT2.IsChecked = false;
                if (superpose == false) {
                    checkBoxS2.IsChecked = false;
                } else {
                    checkBoxS2.IsChecked = true;
                }
                SetRadiosChecks();
                DispProb();
            }
        }
    }

}
