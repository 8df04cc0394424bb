/*
 * Stores the mouse's offsets from two points at one moment. Subtracting them from a later mouse
 * position moves both points by the same amount.
 */
namespace drawFigure
{
    class Depose
    {
        public int xKoefDep = 0;
        public int yKoefDep = 0;

        public int xKoefDepE = 0;
        public int yKoefDepE = 0;
        public bool IsDeposed = false;


        public Depose()
        {

        }
        /// <summary>
        /// Example: the point (10, 20) and the mouse at (15, 30) give offsets of 5 and 10.
        /// </summary>
        public void SetKoefDepose(int xPos, int yPos, int xPosE, int yPosE, int xPosMouse, int yPosMouse)
        {
            xKoefDep = xPosMouse - xPos;
            yKoefDep = yPosMouse - yPos;
            xKoefDepE = xPosMouse - xPosE;
            yKoefDepE = yPosMouse - yPosE;
        }
    }
}
