/*
 * Repeatedly applies the successive-difference method to 2n readings. Each round reads n earlier
 * and n later values, subtracts them pairwise and prints the mean difference. It then prints the
 * sample standard deviation of the differences and the standard deviation of their mean.
 */
using System;

namespace 通用逐差
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("本程序为“逐差法”实验数据处理通用程序");
            Console.WriteLine("要求输入数据为连续的2n组！");
            Console.WriteLine("本程序仅作数据运算，不涉及单位和数字有效位，请按需使用");
            Console.Write("请设置n值！--->   ");
            // n is read once, outside the loop, so every round uses the same pair count.
            int n = Convert.ToInt32(Console.ReadLine());
            for (int round = 1; round > 0; round++)
            {
                // A non-numeric entry ends only the current round with its message, and the next
                // round prompts from the first value again.
                try
                {
                    double[] X1 = new double[n], X2 = new double[n], deltaX = new double[n];
                    double sumDeltaX = 0.0;
                    Console.WriteLine("----请输入前{0}个值----", n);
                    for (int i = 0; i < n; i++)
                    {
                        Console.Write("请输入第{0}个数: ", i + 1);
                        X1[i] = Convert.ToDouble(Console.ReadLine());
                    }
                    Console.WriteLine("----请输入后{0}个值----", n);
                    for (int j = 0; j < n; j++)
                    {
                        Console.Write("请输入第{0}个数: ", j + 1 + n);
                        X2[j] = Convert.ToDouble(Console.ReadLine());
                        // Pairs reading j with reading j+n; for n=2 with inputs 1, 2, 5, 8 the
                        // differences are 4 and 6.
                        deltaX[j] = X2[j] - X1[j];
                    }
                    Console.WriteLine("逐差得到{0}个Δx", n);
                    for (int j = 0; j < n; j++)
                    {
                        sumDeltaX = sumDeltaX + deltaX[j];
                        Console.Write(deltaX[j] + "   ");
                    }
                    Console.WriteLine();
                    double avgDeltaX = sumDeltaX / n;
                    Console.WriteLine("Δx的平均值为" + avgDeltaX);

                    //计算A类不确定度 
                    double[] tempSum = new double[n];
                    double sum = 0;
                    for (int i = 0; i < n; i++)
                    {
                        tempSum[i] = Math.Pow((deltaX[i] - avgDeltaX), 2);
                        sum = sum + tempSum[i];
                    }
                    // Divides by n-1; for differences 4 and 6 the mean is 5, the squared
                    // deviations sum to 2, and S=√2≈1.414.
                    double std = Math.Pow((sum / (n - 1)), 0.5);
                    // In the example √2/√2 gives 1.
                    double stdMean = std / Math.Pow(n, 0.5);
                    Console.WriteLine("测量列的标准偏差S(x)=" + std);
                    Console.WriteLine("算术平均值的标准偏差S(-x)=" + stdMean);

                    Console.Write("按Enter继续！");
                    Console.ReadLine();

                }
                catch (Exception ex)
                {
                    Console.WriteLine("错误：" + ex.Message);
                }
            }
        }
    }
}
