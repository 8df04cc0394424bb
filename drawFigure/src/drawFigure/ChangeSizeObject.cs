/*
 * Hit-tests the mouse against a 5-pixel strip along a rectangle's right and bottom edges and
 * records which resize handle, if any, is under it.
 */
namespace drawFigure
{
    class ChangeSizeObject
    {
        public bool isChanging = false;
        public int changingPos = 0;
        public ChangeSizeObject()
        {

        }

        /// <summary>
        /// Codes are 3 for the bottom-right corner, 1 for the right edge, 2 for the bottom edge and
        /// 0 for none. The corner is tested first because it also lies on both edges. Example: with
        /// x 10, width 100, y 20 and height 50, the mouse at (108, 68) gives 3, at (108, 40) gives
        /// 1 and at (50, 68) gives 2.
        /// </summary>
        public bool SetIsChanged(int xPos, int yPos, int xPosMouse, int yPosMouse, int width, int height)
        {
            if (xPos + width - 5 <= xPosMouse && xPos + width >= xPosMouse &&
                yPos + height - 5 <= yPosMouse && yPos + height >= yPosMouse)
            {
                isChanging = true;
                changingPos = 3;
                return true;
            }
            else if (xPos + width - 5 <= xPosMouse && xPos + width >= xPosMouse &&
                     yPos <= yPosMouse && yPos + height >= yPosMouse)
            {
                isChanging = true;
                changingPos = 1;
                return true;
            }
            else if (yPos + height - 5 <= yPosMouse && yPos + height >= yPosMouse &&
                     xPos <= xPosMouse && xPos + width >= xPosMouse)
            {
                isChanging = true;
                changingPos = 2;
                return true;
            }
            else
            {
                isChanging = false;
                changingPos = 0;
                return false;
            }
        }
    }
}
