// Stand-in for the data-analysis core libraries (outside code): a polynomial y = c0 + c1 x + c2 x^2 + ...
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class FunctionPolynomial : IFunction
    {
        readonly double[] coefficients;

        public FunctionPolynomial(double[] coefficients) { this.coefficients = (double[])coefficients.Clone(); }

        public double Y(double x)
        {
            double y = 0;
            for (int i = coefficients.Length - 1; i >= 0; i--) y = y * x + coefficients[i];
            return y;
        }
    }
}
