using com.ixnerel.chart2dwpf;
using System;

namespace com.ixnerel.spcchartwpf
{
    public class SPCArrayStatistics : ChartObj
    {
        // Use N = true for calculating the standard deviation of the population used
        // to calculate control charts.
        // Use N = false for calculating the standard deviation of the population used
        // to calculate histograms.

        static bool varUseN;

        public SPCArrayStatistics() : base() { }
        public override object Clone()
        {
            SPCArrayStatistics c = new SPCArrayStatistics();

            return c;
        }

        public static double GetSum(DoubleArray r)
        {
            // Starts at double.MinValue as a marker for "no value added yet"; if it is still that
            // value after the loop, the result is 0.0. Elements equal to double.MaxValue are
            // skipped, so an empty array or one holding only double.MaxValue sums to 0.
            double sum = double.MinValue;
            int nsize = r.Length;
            if (nsize > 0)
            {
                // The first element seeds the sum directly, so the MinValue marker is never added
                // to real data when r[0] is valid.
                if (r[0] != double.MaxValue)
                    sum = r[0];
                for (int i = 1; i < nsize; i++)
                {
                    // If r[0] was skipped, the sum still holds double.MinValue, so the first valid
                    // element replaces the marker instead of being added onto it.
                    if (r[i] != double.MaxValue)
                        sum = (sum == double.MinValue) ? r[i] : sum + r[i];
                }
            }
            if (sum == double.MinValue)
                sum = 0.0;
            return sum;
        }
        public static double GetSum(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double sum = GetSum(darray);
            return sum;
        }

        public static double GetMean(DoubleArray r)
        {
            double mean = 0.0;
            int nsize = r.Length;
            if (nsize > 0)
            {
                double sum = GetSum(r);
                // The divisor is the full length, including elements that GetSum skipped as
                // double.MaxValue. For example {2, 4, MaxValue} gives 6 / 3 = 2.
                mean = (sum / (double)nsize);
            }
            return mean;
        }
        public static double GetMean(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double mean = GetMean(darray);
            return mean;
        }
        public static double GetRange(DoubleArray r)
        {
            double minval, maxval;
            double range=0.0;
            int nsize = r.Length;
            if (nsize > 0)
            {
                maxval = ChartSupport.GetMaximum(r);
                minval = ChartSupport.GetMinimum(r);
                range = maxval - minval;
            }
            return range;
        }
        public static double GetRange(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double range = GetRange(darray);
            return range;
        }

        /// <summary>
        /// Adds every element, including double.MaxValue entries, so squaring one of them overflows
        /// to infinity.
        /// </summary>
        public static double GetSSQ(DoubleArray r)
        {
            double ssq = 0.0;
            int nsize = r.Length;
            if (nsize > 0)
            {
                for (int i = 0; i < nsize; i++)
                    ssq += r[i] * r[i];
            }
            return ssq;
        }
        public static double GetSSQ(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double ssq = GetSSQ(darray);
            return ssq;
        }
        public static double GetStandardDeviation(DoubleArray r)
        {
            double std = Math.Sqrt(GetVariance(r));
            return std;
        }
        public static double GetStandardDeviation(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double std = GetStandardDeviation(darray);
            return std;
        }
        public static double GetStandardDeviation(DoubleArray r, bool useN)
        {
            double std = Math.Sqrt(GetVariance(r, useN));
            return std;
        }
        public static double GetStandardDeviation(double[] r,bool useN)
        {
            DoubleArray darray = new DoubleArray(r);
            double std = GetStandardDeviation(darray,useN);
            return std;
        }
    
        static public double GetVariance(DoubleArray r, bool useN)
        {
          double ssq,mean;
          double variance=0.0;
	      int divisor;
          int nsize = r.Length;  // Size of array

	      // useN true divides by n (population), false divides by n - 1 (sample). With a single
	      // element and useN false the divisor is 0 and the variance stays 0.
	      divisor = (useN==true) ? nsize : nsize-1;

	      if(divisor > 0)
	      {
		    ssq = SPCArrayStatistics.GetSSQ(r);
		    mean = SPCArrayStatistics.GetMean(r);
            // Uses the one-pass form (sum of squares - n * mean^2) / divisor. Math.Abs keeps
            // rounding error from giving a small negative result that Math.Sqrt would turn into
            // NaN. Example: {1, 2, 3} gives ssq 14 and mean 2, so with useN false the result is
            // (14 - 12) / 2 = 1.
            variance = Math.Abs((ssq - nsize * mean * mean) / divisor); 
	      }
          return variance;
        }
        static public double GetVariance(DoubleArray r)
        {
            // Uses the shared static VarUseN setting, so a change made by any caller affects all
            // later calls that do not pass useN.
            return GetVariance(r,varUseN);
        }
        static public double GetVariance(double[] r, bool useN)
        {
            DoubleArray darray = new DoubleArray(r);
            double ssq = GetVariance(darray, useN);
            return ssq;
        }
        static public double GetVariance(double[] r)
        {
            return GetVariance(r, varUseN);
        }
        /// <summary>
        /// Comb sort done in place, ascending. The gap shrinks by a factor of 1.3 each pass. Once
        /// the gap reaches 1, passes repeat until one makes no swap, so the result is fully
        /// ordered.
        /// </summary>
        static public void Sort(DoubleArray r)
        {
            int gap, switchdone,lastcomp1,comp1,comp2;
            double tval, rval;
            int nsize = r.Length;

	        if(nsize > 0)
	        {
	            gap = nsize;
	            do 
	            {
		            // Compute the new gap.
		            gap = (int)(gap / 1.3); 

		            switch (gap) 
		            {
			            // A gap of 0 would compare an element with itself and never finish, so it
			            // is raised to 1.
			            case 0: gap = 1; break;
			            // Gaps of 9 and 10 are replaced with 11, the usual comb-sort adjustment
			            // that gives better shrink sequences.
			            case 9: case 10: gap = 11; break;
		            };
  
		            switchdone = 0;
		            lastcomp1 = nsize - gap;

		            for (comp1 = 0; comp1 < lastcomp1; ++comp1)
		            {
			            comp2 = comp1 + gap;
			            rval = r[comp2];
			            tval = r[comp1];
			            if (rval < tval) 
			            {
				            r[comp2] = tval;
				            r[comp1] = rval;
				            ++switchdone;
			            }
		            }
	            } while (switchdone != 0 || gap > 1);
	        }
        }
        static public void Sort(DoubleArray r, bool ascending)
        {
            // Sorts a copy and then writes it back into r, reversed when descending, so r is
            // updated in place either way.
            DoubleArray array = (DoubleArray) r.Clone();
            SPCArrayStatistics.Sort(array);
	        for(int j=0;j<r.Length;j++)
            {
                    if(ascending)
                        r[j]=array[j];
                    else
                        r[j] = array[array.Length - j - 1];
            }
        }
        static public void Sort(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            SPCArrayStatistics.Sort(darray);
            for (int i = 0; i < r.Length; i++)
                r[i] = darray[i];
        }
          static public void Sort(double[] r, bool ascending)
        {
            DoubleArray darray = new DoubleArray(r);
            SPCArrayStatistics.Sort(darray);

            for (int j = 0; j < r.Length; j++)
            {
                if (ascending)
                    r[j] = darray[j];
                else
                    r[j] = darray[darray.Length - j - 1];
            }
        }

        static public double GetMedian(DoubleArray r)
        {
	        double median=0.0;
            int dataoffset, nsize = r.Length;
	    
            if(nsize > 0)
		    {
			    if(nsize%2 != 0)
				    dataoffset = 0; /* Odd number of elements */
			    else
				    dataoffset = 1; /* Even number of elements */
			    // The median is taken from a sorted clone, so the caller's array keeps its order.
			    DoubleArray sortr = (DoubleArray) r.Clone();
			    SPCArrayStatistics.Sort(sortr);

			    // Example: n = 5 gives index 2, the middle element. n = 4 gives index 1, so the
			    // median is the mean of sorted elements 1 and 2.
			    int index = (nsize+1)/2 - 1;
			    if(dataoffset == 1)
				    median = (sortr[index] + sortr[index+1])/2;
			    else
				    median = sortr[index];
			}
	        return median;
        }
        static public double GetMedian(double[] r)
        {
            DoubleArray darray = new DoubleArray(r);
            double median = GetMedian(darray);
            return median;
        }

	    /// <summary>
	    /// bins is resized to one fewer than the number of limits, and bin j counts values v with
	    /// freqlimits[j] &lt;= v &lt; freqlimits[j+1]. Values outside every bin are dropped. A
	    /// value equal to the last limit is not counted. Counts add to whatever bins already holds
	    /// after the resize.
	    /// </summary>
	    static public void CalcFrequencyBins(DoubleArray datavalues, DoubleArray freqlimits,DoubleArray bins)
	    {
		    int i,j;
            DoubleArray dvcopy = (DoubleArray) datavalues.Clone();
		    j = 0;
		    SPCArrayStatistics.Sort(dvcopy);
		    // freqlimits must have at least one entry, otherwise the size passed here is negative.
		    bins.Resize(freqlimits.Length-1);
		    for(i=0;i<dvcopy.Length;i++)
		    {
			    for(j=0;j<bins.Length;j++)
			    {
				    if((dvcopy[i] >= freqlimits[j]) && (dvcopy[i] < freqlimits[j+1]))
					    break;
			    }
			    // Reaching bins.Length means no bin matched, so the value is ignored.
			    if(j < bins.Length)
				    bins[j]++;
		    }
       }

        static double []a0154 = { 2.515517, 0.802853, .010328};
        static double []a1154 = { 1.432788, .189269, .001308};

        /// <summary>
        /// Returns the z value whose lower-tail normal probability is p, using a rational
        /// approximation on t = sqrt(-2 ln p). Results are clamped to ±3.09052 when p &lt; 0.001 or
        /// p &gt; 0.999.
        /// </summary>
        static public double InverseNormP(double p)
        {
          double i2, i3, n, d, asq;
	      double x = 0.0;
	      double xx, a;

	      if(p < 0.001)
          { /* p->0, answer ->large negative number */
             x = -3.09052;
          }
          else if(p <= 0.5 )
          {
	        // On this lower half the tail probability is p itself, and the sign is flipped at the
	        // end to give a negative z.
	        a = -2*Math.Log(p);
	        asq = Math.Sqrt(a);
	        // i2 equals a, since it is the square of sqrt(a).
	        i2 = asq*asq;
            i3 = i2 * asq;
	        n =  a0154[0] + a0154[1] * asq + a0154[2] * i2;
            d = 1.0 + a1154[0] * asq + a1154[1] * i2 + a1154[2] * i3;
	        x = asq - n/d;
	        x = -x;
          }
          else if(p <= 0.999)
          {
             // On the upper half the approximation uses the complement 1 - p, and the result stays
             // positive.
             xx = 1 - p;
             a = -2*Math.Log(xx);
             asq = Math.Sqrt(a);
	         i2 = asq*asq;
             i3 = i2 * asq;
	         n =  a0154[0] + a0154[1] * asq + a0154[2] * i2;
             d = 1.0 + a1154[0] * asq + a1154[1] * i2 + a1154[2] * i3;
	         x = asq - n/d;
          }
          else
          { /* p->1, answer ->large +ve number */
             x = 3.09052;
          }
          return x;
       }
/*
Numerical approximation of the cumulative normal distribution function
*/
        static public double NormP(double z)
        {
          double z2,p;

          double a1=220.2068679123761;
          double a2=221.2135961699311;
          double a3=112.0792914978709;
          double a4=33.91286607838300;
          double a5=6.373962203531650;
          double a6=0.7003830644436881;
          double a7=0.03526249659989109;
          double b1=440.4137358247522;
          double b2=793.8265125199484;
          double b3=637.3336333788311;
          double b4=296.5642487796737;
          double b5=86.78073220294608;
          double b6=16.06417757920695;
          double b7=1.755667163182642;
          double b8=.8838834764831845e-1;
          double cutoff=7.071;
          double root2pi=2.506628274631001;

          // The series below works on |z| and gives the lower-tail area for -|z|; the result is
          // reflected when z >= 0.
          z2 = Math.Abs(z);

          // Beyond |z| = 37 the tail cannot be distinguished from 0 in double precision, so the
          // result is fixed at 0 or 1.
          if (z > 37)
             p=1.0;
          else if (z < -37)
             p=0.0;
          else
          {
             double zabs=Math.Exp(-0.5*z2*z2);
             double pdf=zabs/root2pi;

             // Below the cutoff a rational polynomial is used. Above it a continued fraction is
             // used, which is more accurate far out in the tail.
             if(z2 < cutoff)
                p=zabs*((((((a7*z2+a6)*z2+a5)*z2+a4)*z2+a3)*z2+a2)*z2+a1)/
                  (((((((b8*z2+b7)*z2+b6)*z2+b5)*z2+b4)*z2+b3)*z2+b2)*z2+b1);
             else
                p=pdf/(z2+1.0/(z2+2.0/(z2+3.0/(z2+4.0/(z2+0.65)))));

              // p holds the lower-tail area of -|z|, so for z >= 0 the CDF is 1 - p. For example z
              // = 0 gives 0.5.
              if (z >= 0)
                 p=1.0-p;
          }
            return p;
        }
        /// <summary>
        /// Standard normal CDF using a five-term polynomial in K = 1/(1 + 0.2316419|x|), then
        /// reflected for negative x.
        /// </summary>
        static public double NormCDF(double X)
        {
            double  L, K,  w ;
	        double a1 = 0.319381530, a2 = -0.356563782;
	        double a3 = 1.781477937, a4 = -1.821255978;
	        double a5 = 1.330274429;

           	L = X;
	        if (X < 0.0)
		        L = -X;
            K = 1.0 / (1.0 + 0.2316419 * L);
	        w = 1.0 -  0.39894228040143 * Math.Exp(-L * L / 2) * (a1 * K + a2 * Math.Pow(K,2) 
		        + a3 * Math.Pow(K,3) + a4 * Math.Pow(K,4) + a5 * Math.Pow(K,5));
	        if (X < 0)
		        w = 1.0 - w;
		    return w;
        }
        //
        //  x is the random event value, lambda is the average.
        // Good for X from 0 to 100
        static public double PoissonCumDistribution(int X, double ALAMBA)
	    {
            double C, B4, TERM, XL;
		    double B = 0.0, B3, ERN, ERN2;
            int M, NCP1;
            int N;
		    int I5, I6, I7;

		    // A negative X or lambda <= 1e-6 returns 0.
		    if ((X >= 0) && (ALAMBA > 1.0e-6)) 
		    {
			    C  = ALAMBA;
			    // Uses the identity P(Poisson(lambda) <= X) = upper tail of chi-square with 2(X+1)
			    // degrees of freedom at 2*lambda. C is that chi-square value and N is the degrees
			    // of freedom.
			    C  = 2.0*C;
			    N  = X;
			    N  = 2 * (1 + N);
			    XL = Math.Sqrt(C);
			    // I7 is the parity of N. Since N = 2(X+1) is always even, only the even branch is
			    // reached.
			    I7 = N - 2 * (N/2);
			    if (I7 != 0) 
			    {
				    B  = 0.0;
				    TERM = 1.0/XL;
				    I5 = 1;
				    I6 = N - 1;
			    } 
			    else 
			    {
				    B  = 1.0;
				    TERM = 1.0;
				    I5 = 2;
				    I6 = N - 2;
			    }
			    if (I5 <= I6) 
			    {
				    NCP1 = I5;
				    // Adds the series terms C^k / (2*4*...*2k) that make up the
				    // even-degrees-of-freedom chi-square tail before the exp(-C/2) factor.
				    for(M=NCP1;M<=I6;M+=2) 
				    {
					    B4 = M;
					    TERM = TERM * C / B4;
					    B  = B + TERM;
				    }
			    }
			    B = B * Math.Exp(-C / 2.0);
			    if (I7 != 0) 
			    {
				    B = Math.Sqrt(2.0 / Math.PI) * B;
				    ERN2 = XL;
				    ERN  = NormCDF(ERN2);
				    B3  = ERN;
				    B  = B + 2.0 * (1.0 - B3);
			    }
		    }//if((X >= 0) && (ALAMBA > 1.0e-6))
		    return(B);
	    }
	    
	        /// <summary>
	        /// Chi-square CDF with NU degrees of freedom, evaluated at X. Below 1000 degrees of
	        /// freedom an exact series is used, and above it a normal approximation.
	        /// </summary>
	        static public double ChiSqrCumDistribution(double X, int NU)
	        {
	         
	        double YCN=0.0;
	        double C, B, B3, Q, RND, ERN,ERN2;
            double TWOT = 0.33333333333333, E, F, G; 
	        double X1, X2, X3, X4, X5, X6, X7, XX;
	        double YC0 = 0.33333333333333;
	        double YC1 = -0.02777777777778;
	        double YC2 = -0.00061728395061;
	        double YC3 = -13.0;
	        double YC4 = +0.00018004115226;
	        double YC5 = 6.0;
	        double YC6 = 17.0;
	        int L, M;
            int LDC2 = 1000;
	        bool LOGICAL=true;
	        double RNU;

		
            RNU=NU;

            // LDC2 noted as 1000 in the BASIC code

	        if(X <= 0.0) // Chi-square must be positive
	        {
		        // X <= 0 returns 0.
		        YCN = 0.0;
	        }
	        else
	        {
		        double mean,stdev, xstd;
		        double k = RNU;

		        mean = RNU;
		        stdev = Math.Sqrt(2*RNU);
		        xstd = (X - mean)/stdev;
		        // X lies more than 200 standard deviations (100 when NU >= 10) from the mean NU.
		        // The result is returned as exactly 0 or 1 so the series is never evaluated there.
		        if((NU<10) && (xstd<-200))
		        {
		            YCN = 0;
		            return YCN;
		        }
		        else if((NU>=10) && (xstd<-100))
		        {
		            YCN = 0;
		            return YCN;
		        }
		        else if((NU<10) && (xstd>200))
		        {
		            YCN = 1;
		            return YCN;
		        }
		        else if((NU>=10) && (xstd>100))
		        {
		            YCN = 1;
		            return YCN;
		        }

            if (NU < LDC2)
                {
                    C = Math.Sqrt(X);
                    // An odd number of degrees of freedom needs the series in sqrt(X) plus a
                    // normal-tail term, while an even number needs only the exp-weighted power
                    // series.
                    LOGICAL = (NU % 2)==1;
                    if (LOGICAL ==true) 
                    {
                        B = 0.0;
                        Q = 1.0 / C;
                        M = 1;
                        L = NU - 1;
                    }
                    else 
                    {
                        B = 1.0;
                        Q = 1.0;
                        M = 2;
                        L = NU - 2;
                    }
            
                    if (M <= L)
                    {
                        for (int J = M; J<= L;J+=2)
                        {
                            RND  = J;
                            Q  = Q * X / RND;
                            B = B + Q;
                        }
                    }

                    B = B * Math.Exp(-X / 2.0);
                    if(LOGICAL)  
                    {
                        B = Math.Sqrt(2.0 / Math.PI) * B;
                        ERN2 = C;
                        ERN = NormCDF(ERN2);
                        B3 = ERN;
                        B = B + 2.0 * (1.0 - B3);
                    }
                    // B is the upper-tail probability, so the CDF is its complement.
                    YCN = 1 - B;
                }
                else if((NU >= LDC2) && (X <= RNU)) 
                {
                    // For large NU at or below the mean, a cube-root normal approximation is used.
                    // TWOT is 1/3, and G is 4.5k so that sqrt(G) = 3 sqrt(k/2) and 1/G = 2/(9k).
                    G = 4.5 * k;
                    E = (Math.Pow(X / k, TWOT) - 1 + 1.0 / G) * Math.Sqrt(G);
                    ERN = NormCDF(E);
                    YCN = ERN;
                }
                else if((NU >= LDC2) && (X > RNU)) 
                {
                    // For large NU above the mean, z = sqrt(X - k - k ln(X/k)) is used with
                    // correction terms in powers of sqrt(2/k).
                    XX = Math.Sqrt(X - k - k * Math.Log(X/k));
                    F = Math.Sqrt(2 / k);
                    X1 = XX;
                    X2 = Math.Pow(XX,2);
                    X3 = Math.Pow(XX,3);
                    X4 = XX;
                    X5 = YC0 * F;
                    X6 = YC1 * X1 * Math.Pow(F,2);
                    X7 = YC2 * (X2 + YC3) * Math.Pow(F,3);
                    E = YC4 * (YC5 * X3 + YC6 * X4) * Math.Pow(F,4);
                    E = X4 + X5 + X6 + X7 + E;
                    ERN = NormCDF(E);
                    YCN = ERN;
                }
            }
	        return(YCN);
        }

        /// <summary>
        /// Shared by every caller in the process. It sets the default divisor for the overloads of
        /// GetVariance and GetStandardDeviation that take no useN argument.
        /// </summary>
        public static bool VarUseN
        {
            get { return varUseN; }
            set { varUseN = value; }
        }

    } // End SPCArrayStatistics
/// <summary>
/// Generation of probability axis values (the same format as normal axis generated with NormP.
/// Supports calculation of horizontal or vertical axis, auto-scaling, and user supplied minimums or maximums.
/// </summary>


        public class ProbabilitySigmaAxis : LinearAxis
        {
            public ProbabilitySigmaAxis() : base() 
            {
                InitDefaults();
            }
            void InitDefaults()
            {
                ChartObjType = 128;
            }
            public override int ErrorCheck(int nerror)
            {
                int rstatus = 0;
                rstatus = base.ErrorCheck(nerror);
                return rstatus;
            }

            public void Copy(ProbabilitySigmaAxis source)
            {
                if (source != null)
                {
                    InitDefaults();
                    base.Copy(source);
                }
            }
            public override object Clone()
            {
                ProbabilitySigmaAxis axis = new ProbabilitySigmaAxis();
                axis.Copy(this);
                return axis;
            }

            /// <summary>
            /// Orders the min and max, then clamps them to the limits allowed by the probability
            /// scale. An empty range is reset to the full allowed range. If anything changed, the
            /// tick origin is moved to the new minimum.
            /// </summary>
            void FixAxisValues()
            {
                double axisMin = AxisMin;
                double axisMax = AxisMax;

                AxisMin = Math.Min(axisMin, axisMax);
                AxisMax = Math.Max(axisMin, axisMax);
                // Now set limits
                if (AxisMin < ProbabilityScale.MinAllowableValue)
                    AxisMin = ProbabilityScale.MinAllowableValue;
                if (AxisMax > ProbabilityScale.MaxAllowableValue)
                    AxisMax = ProbabilityScale.MaxAllowableValue;
                if (AxisMin == AxisMax)
                {
                    AxisMin = ProbabilityScale.MinAllowableValue;
                    AxisMax = ProbabilityScale.MaxAllowableValue;
                }
                if ((axisMin != AxisMin) || (axisMax != AxisMax)) // fix tickorigin
                    AxisTickOrigin = AxisMin;
            }

            public ProbabilitySigmaAxis(ProbabilityCoordinates transform, int axtype) : base() 
            {
                InitDefaults();
                if (transform == null)
                    return;
                // Without an explicit range, the axis spans the start and stop of the transform
                // and is then auto-scaled.
                InitAxis(transform, axtype, transform.GetStart(axtype), transform.GetStop(axtype));
                CalcAutoAxis();
            }
            public ProbabilitySigmaAxis(ProbabilityCoordinates transform, int axtype, double minval, double maxval) : base() 
            {
                InitDefaults();
                if (transform == null)
                    return;

                InitAxis(transform, axtype, minval, maxval);
                CalcAutoAxis(minval, maxval);
            }
            public override int CalcAxisLabelsDecimalPos()
            {
                int tickpos = 0;


                return tickpos;
            }

            /// <summary>
            /// p1 is a z value. The tick is placed at the position of NormP(p1) on the probability
            /// scale and is labelled with p1 itself.
            /// </summary>
            void CreateTickAt(double p1, int ticktype)
            {
                double p;
  
                p = SPCArrayStatistics.NormP(p1);
                Point2D tickpt1 = new Point2D();
                Point2D tickpt2 = new Point2D();
                CalcCartesianTickPoint(p, ticktype, tickpt1, tickpt2, 0);
                AddAxisTick(tickpt1, tickpt2, p1, ticktype);
            }
            void AddMinorTicks(double majortickstart, double increment, int count)
            {
                // find starting position
                double starttick = majortickstart;
                double p=0.0;

                for (int i = 0; i < count; i++)
                {
                    // add a new tick here
                    starttick += increment;
                    // The sigma value is converted to a probability here, and CreateTickAt
                    // converts it again, so the tick is positioned at NormP(NormP(starttick)).
                    p = SPCArrayStatistics.NormP(starttick);
                    CreateTickAt(p, 1);
                }

            }
            void DefineProbabilitySigmaAxisTicks()
            {
                // Major ticks sit at ±1, ±2 and ±3 sigma only, with none at 0. They are rebuilt on
                // every draw.
                ResetAxisTicks();

                CreateTickAt(-3.0, 0);
                CreateTickAt(-2.0, 0);
                CreateTickAt(-1.0, 0);
                CreateTickAt(1.0, 0);
                CreateTickAt(2.0, 0);
                CreateTickAt(3.0, 0);
            }

            /// <summary>
            /// Calculates an auto-axis for the current domain. Actual axis values (min and max)
            /// may differ.
            /// </summary>
            public override void CalcAutoAxis()
            {
                ProbabilityAutoScale auto = new ProbabilityAutoScale(ChartObjScale, AxisType, 0);

                auto.CalcChartAutoScaleTransform();

                // The decimal position is forced to 0 after InitAxis so sigma labels show as whole
                // numbers.
                InitAxis(ChartObjScale, AxisType, auto.GetFinalMin(),
                    auto.GetFinalMax());
                if (AxisLabelsObj != null)
                    AxisLabelsObj.SetAxisLabelsDecimalPos(0);
            }
            /// <summary>
            /// Calculates an auto-scaled axis for a specific domain range.
            /// </summary>
            /// <param name="rmin">minimum value of axis to calculate.</param>
            /// <param name="rmax">maximum value of axis to calculate.</param>
            public void CalcAutoAxis(double rmin, double rmax)
            {
                ProbabilityAutoScale auto = new ProbabilityAutoScale(rmin, rmax, AxisType, 0);

                auto.CalcChartAutoScaleTransform();

                InitAxis(ChartObjScale, AxisType, auto.GetFinalMin(),
                    auto.GetFinalMax());
                if(AxisLabelsObj!=null)
                     AxisLabelsObj.SetAxisLabelsDecimalPos(0);
            }
            void DrawProbabilitySigmaAxis(System.Windows.Media.PathGeometry path)
            {
                (ChartObjScale as UserCoordinates).SetCurrentAttributes(ChartObjAttributes);
                DefineProbabilitySigmaAxisTicks();


                DrawAxis(path);

            }

            public override void Draw()
            {
                // The axis limits must be fixed before ErrorCheck and drawing so that ticks are
                // computed inside the allowed probability range.
                FixAxisValues();
                if (ErrorCheck(0) != 0) return;
                PrePlot();
                DrawProbabilitySigmaAxis(ThePath);
   
                if (GetChartObjEnable() == 1)
                {
                    AddPathToShapeCollection(ChartObjAttributes);
                    AddToDrawingSurface();
                }
                // The path is dropped after each draw so the next Draw starts with a new geometry.
                ThePath = null;
            }

            public override AxisLabels GetCompatibleAxisLabels()
            {
                return new NumericAxisLabels(this);
            }


        public override bool CheckIntersection(Point2D testpoint, NearestPointData np)
        {
           return DefaultCheckIntersection(testpoint, np);
        }
   }  // End ProbabilitySigmaAxis

}

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Simple data encapsulation class that encapsulates the necessary data that is invoked during an alarm, 
    /// namely SPCCalculatedValue, SPCControlLimit, and channel. Also includes a bonus AlarmMessage
    /// property, too!
    /// </summary>
    public class SPCControlLimitAlarmArgs : System.EventArgs
    {
        internal SPCControlLimitRecord eventAlarm;
        internal SPCCalculatedValueRecord spcSource;

        void InitDefaults()
        {
        }

        public int ErrorCheck(int nerror)
        {
            int rstatus = 0;

            // nerror is updated only as a local value; the method always returns 0.
            if (nerror == 0)
            {
                if (eventAlarm == null)
                    nerror = 2020;
                else if (spcSource == null)
                    nerror = 2020;
                else if (alarmChannel < 0)
                    nerror = 2020;
            }
            return rstatus;
        }
        public void Copy(SPCControlLimitAlarmArgs source)
        {
            if (source != null)
            {
                eventAlarm = source.eventAlarm;
                spcSource = source.spcSource;
                alarmChannel = source.alarmChannel;
            }
        }

        /// <summary>
        /// -1 means there is no channel. The channel-indexed properties then fall back to the
        /// single scalar value.
        /// </summary>
        internal int alarmChannel = -1;

        public SPCControlLimitAlarmArgs() : base() { }
        /// <summary>
        /// Constructor for a SPC control limit alarm argument.
        ///
        /// </summary>
        /// <param name="pv">The SPCCalculatedValue instance.</param>
        /// <param name="alarm">The SPCControlLimit instance.</param>
        /// <param name="channel">A channel value, if the control limit is has multiple channels. If no channels are set, channel == -1.</param>
        public SPCControlLimitAlarmArgs(SPCCalculatedValueRecord pv, SPCControlLimitRecord alarm, int channel) : base()
        {
            eventAlarm = alarm;
            spcSource = pv;
            alarmChannel = channel;
        }
       /// <summary>
       /// Gets and sets the SPCCalculatedValue instance that is the source of the alarm SPCControlLimit
       /// </summary>
        public SPCCalculatedValueRecord SPCSource
        {
            get { return spcSource; }
            set { spcSource = value; }
        }
       /// <summary>
       /// Gets and sets SPCControlLimit instance that has been alarmed.
       /// </summary>
        public SPCControlLimitRecord EventAlarm
        {
            get { return eventAlarm; }
            set { eventAlarm = value; }
        }
       /// <summary>
       /// Gets and sets the channel index that has been alarmed. This is identical to AlarmTimeIndex.
       /// If there is no channel defined, -1 is returned.
       /// </summary>
        public int AlarmChannel
        {
            get { return alarmChannel; }
            set { alarmChannel = value; }
        }
       /// <summary>
       /// Gets and sets the channel index that has been alarmed. This is identical to AlarmChannel.
       /// If there is no channel defined, -1 is returned.
       /// </summary>
        public int AlarmTimeIndex
        {
            get { return alarmChannel; }
            set { alarmChannel = value; }
        }
        /// <summary>
        /// Gets the alarm message from the source SPCControlLimitRecord.
        /// </summary>
        public string AlarmMessage
        {
            get
            {
                // Throws if EventAlarm has not been set.
                return eventAlarm.AlarmMessage;
            }
        }

       /// <summary>
       /// Gets the timestamp of the source datavariable defined within SPCControlLimit. If no
       /// concurrent timestamps are in use, this timestamp has its default value.
       /// </summary>
        public DateTime AlarmTimeStamp
        {
            get
            {
                ChartCalendar ts;
                // A channel index in range selects the per-channel timestamp. Otherwise the data
                // variable's single timestamp is used.
                if ((alarmChannel >= 0) && (alarmChannel < eventAlarm.spcDataVar.timeStampValues.Length))
                    ts = eventAlarm.spcDataVar.timeStampValues[alarmChannel];
                else
                    ts = eventAlarm.spcDataVar.TimeStamp;
                return ts.GetDateTimeValue();
            }
        }
       /// <summary>
       /// Gets the sample value, or datavariable, of the datapoint that has been alarmed.
       /// </summary>
        public double SampleValue
        {
            get
            {
                double sv=0.0;
                if ((alarmChannel >= 0) && (alarmChannel < spcSource.CalculatedValues.Length))
                    sv = spcSource.CalculatedValues[alarmChannel];
                else
                    sv = spcSource.CalculatedValue;
                return sv;
            }
        }
        /// <summary>
        /// Gets the exact alarmed ControlLimitValue. In some cases this value may differ from the actual
        /// sample or datavariable.
        /// </summary>
        public double ControlLimitValue
        {
            get
            {
                double lv = 0.0;
                if ((alarmChannel >= 0) && (alarmChannel < eventAlarm.ControlLimitValues.Length))
                    lv = eventAlarm.ControlLimitValues[alarmChannel];
                else
                    lv = eventAlarm.ControlLimitValue;
                return lv;
            }
        }
        /// <summary>
        /// Gets the control limit type that has been alarmed.
        /// </summary>
        public int ControlLimitType
        {
            get
            {
                return eventAlarm.ControlLimitType;
            }
        }
    } // End SPCControlLimitAlarmArgs

 /// <summary>
/// This class implements an interactive control that displays a tooltip whenever the mouse is moved. Primarily helpful
/// for showing a popup that contains data about a column clicked on by the mouse.
/// </summary>
  public class ColumnAlarmToolTip : MouseListener
  {
      public const int COLUMNALARM_TOOLTIP = 1;
      public const int COLUMN_TOOLTIP = 2;

      public override int ErrorCheck(int nerror)
      {
          int rstatus = 0;
          rstatus = base.ErrorCheck(nerror);
          return rstatus;
      }
      void InitDefaults()
      {
          PositionType = 3;
      }
      public void Copy(ColumnAlarmToolTip source)
      {
          if (source != null)
          {
              base.Copy(source);
              ButtonMask = source.ButtonMask;
              ObjEnable = source.ObjEnable;
          }
      }
      public override object Clone()
      {
          ColumnAlarmToolTip tooltip = new ColumnAlarmToolTip();
          tooltip.Copy(this);
          return tooltip;

      }

      internal Point2D startMouseLocation = new Point2D();
      internal Point2D endMouseLocation = new Point2D();
      internal int toolTipMode=COLUMN_TOOLTIP;
      internal System.Collections.ArrayList columnRectangleList = new System.Collections.ArrayList();
      /// <summary>
      /// Constructs a new instance of a ToolTip.
      /// </summary>
      public ColumnAlarmToolTip() : base() 
      {
          InitDefaults();
      }
      /// <summary>
      /// Constructs an instance of an interactive, animated chart object handler.
      /// </summary>
      /// <param name="component">The parent component or chartview (Canvas) that this listener uses.</param>
      public ColumnAlarmToolTip(SPCChartBase component) : base() 
      {
          ChartObjComponent = component;
          InitDefaults();
      }
      /// <summary>
      /// Constructs an instance of an interactive, animated chart object handler.
      /// </summary>
      /// <param name="component">The parent component or chartview (Canvas) that this listener uses.</param>
      /// <param name="buttonmask">The button that the listener responds to.</param>
      public ColumnAlarmToolTip(SPCChartBase component, System.Windows.Input.MouseButton buttonmask) : base() 
      {
          ChartObjComponent = component;
          ButtonMask = buttonmask;
          InitDefaults();
      }
     /// <summary>
      /// Processes mouse events.
      /// </summary>
      /// <param name="mouseevent">The MouseEvent instance.</param>
     public void ShowColumnAlarmToolTip(System.Windows.Input.MouseButtonEventArgs mouseevent)
        {
            Point2D mp = new Point2D();
            SPCChartBase spccomp = (SPCChartBase)ChartObjComponent;

            // The position is taken relative to the chart component, which must be both an
            // SPCChartBase and an IInputElement.
            mp.SetLocation(mouseevent.GetPosition((System.Windows.IInputElement)ChartObjComponent).X, mouseevent.GetPosition((System.Windows.IInputElement)ChartObjComponent).Y);

            if (ObjEnable && (GetMouseButtonPressed(mouseevent) == ButtonMask))
            {
                for (int i = 0; i < columnRectangleList.Count; i++)
                {
                    // Check for intersection
                    Rectangle2D rect = (Rectangle2D)(columnRectangleList[i]);
                    // Works on a clone so that the half-spacing shift below does not pile up in
                    // the stored rectangles on every click.
                    rect = (Rectangle2D)rect.Clone();
                    // Enlarge the mouse buffer a touch so that the line intersection
                    // is within the area surrounding the columnchart.
                    rect.X -= spccomp.ChartTable.NumericColumnSpacing / 2.0;
                    Rectangle2D drect = ((PhysicalCoordinates)((SPCChartBase)ChartObjComponent).ChartTable.DefaultCoordinates).ConvertRect(
                        0, rect, 3);
                    // The click is treated as a 3x3 pixel box, and it must lie entirely inside the
                    // column rectangle.
                    Rectangle2D mrect = new Rectangle2D(mp.X - 1, mp.Y - 1, 3, 3);
                    if (drect.Contains(mrect))
                    {
                        // Found the column that was clicked on.
                       int index = spccomp.chartData.datatableStartIndex+i;

                       int  pCLAlarm = spccomp.chartData.primaryControlLimitAlarms[index];
                       int  sCLAlarm = spccomp.chartData.secondaryControlLimitAlarms[index];

                       // The primary alarm takes precedence. If neither alarm is set, index 0 of
                       // controlLimitValues is used.
                       int cLAlarm = 0;
                       if (pCLAlarm != 0)
                           cLAlarm = pCLAlarm;
                       else if (sCLAlarm != 0)
                           cLAlarm = sCLAlarm;
                       SPCControlLimitRecord cl = (SPCControlLimitRecord)spccomp.chartData.controlLimitValues[cLAlarm];
                       // CheckAlarm is run on a clone so that checking this sample does not change
                       // the state of the shared control-limit record.
                       cl =(SPCControlLimitRecord)cl.Clone();
                       if (index < cl.calculatedValueSrc.CalculatedValues.Length)
                       {
                           cl.CheckAlarm(cl.calculatedValueSrc.CalculatedValues[index], index);
                           // A control limit type of 0 means no alarm for this sample. Only an
                           // alarmed column raises the tooltip event.
                           if (cl.controlLimitType != 0)
                           {
                               spccomp.ChartData.OnColumnAlarmToolTipEvent(cl, index);
                               return;  // only want the first one!
                           }
                       }
                        
                    } // End if(rect
                }  // End for
            } // End if(ObjEnable)

        } // End ShowColumnAlarmToolTip
        /// <summary>
        /// Handles the onMouseDown event for the mouse. This method shows the tooltip.
        /// </summary>
        /// <param name="mouseevent">The MouseEvent instance.</param>

        public override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs mouseevent)
        {
            ShowColumnAlarmToolTip(mouseevent);
        }
        /// <summary>
        /// Handles the onClick event for the mouse. Not used for the time being.
        /// </summary>
        /// <param name="mouseevent">The MouseEvent instance.</param>
        public override void OnClick(System.Windows.Input.MouseButtonEventArgs mouseevent)
        {
        }
        /// <summary>
        /// Handles the onDoubleClick event for the mouse. Not used for the time being.
        /// </summary>
        /// <param name="mouseevent">The MouseEvent instance.</param>
        public override void OnDoubleClick(System.Windows.Input.MouseButtonEventArgs mouseevent)
        {
        }
        /// <summary>
        /// Handles the onMouseMove event for the mouse. Not used for the time being.
        /// </summary>
        /// <param name="mouseevent">The MouseEvent instance.</param>
        public override void OnMouseMove(System.Windows.Input.MouseEventArgs mouseevent)
        {
        }
        /// <summary>
        /// Handles the onMouseUp event for the mouse. Not used for the time being.
        /// </summary>
        /// <param name="mouseevent">The MouseEvent instance.</param>
        public override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs mouseevent)
        {
        }
        public int AddColumnRectangleItem(Rectangle2D rect)
        {
            return columnRectangleList.Add(rect);
        }
        public System.Collections.ArrayList ColumnRectangleList
        {
            get
            {
                return columnRectangleList;
            }
            set
            {
                columnRectangleList = value;
            }

        }
    } // End ColumnAlarmToolTip
}
