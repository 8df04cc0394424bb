/*
 * Parses a formula string into a tree of Amal nodes, one for each named operation (dar, ild, log,
 * bul) or bracket group. Every node shares the static currentIndex. A child therefore consumes its
 * own text up to its ')', and the parent's loop resumes just after it. The parent adds the child
 * to lstAmal and writes "$" plus the child's one-letter name into its namedText. currentText keeps
 * the raw characters.
 */
using System.Collections.Generic;

namespace Formula
{
    class Amal
    {
        private string mainText; //берилган матн
        /// <summary>
        /// Taken from the static ch, so each node gets a single character that no other node has in
        /// the same run. namedText refers to children by this character.
        /// </summary>
        public string AmalNomi = ""; //хар бир амалга А А1 А2 ва хк номерлар
        public string currentText; //фақат жорий амал
        public string namedText; //унинг номерланганлиги
        public string OldingiNom = ""; //олдингисининг номи
        /// <summary>
        /// Children in the order they were met. Each one appears in namedText as '$' followed by
        /// its AmalNomi.
        /// </summary>
        public List<Amal> lstAmal; //ката амаллар рўйратгоси

        /// <summary>
        /// Widths of the parts before and after ','. Chizma.AsosVaArgumentlarni_Hisoblash fills
        /// these in, and Chizish reads them for fractions.
        /// </summary>
        public int asos = 0;
        public int argument = 0;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="mainTxt">Амалларга сўзлар</param>
        /// <param name="crntIndex">Амалга номер</param>
        /// <param name="tur">Амал туркуми</param>
        /// <param name="prevNom">олдингисининг номи</param>
        public Amal(string mainTxt, int crntIndex, AmalTuri tur, string prevNom, bool qavsBor)
        {
            OldingiNom = prevNom;
            qavs = qavsBor;
            
            AmalNomi = ch.ToString();
            ch++; //навбатдаги номер учун
            
            lstAmal = new List<Amal>();
            
            turi = tur;
            mainText = mainTxt;
            currentIndex = crntIndex;
            Chizma(mainTxt);
        }
        /// <summary>
        /// Жоёлаштиришни ўзлаштирувчи методимиз =))
        /// </summary>
        /// <param name="s">амаллар сўзлари</param>
        public void Chizma(string s)
        {
            string amalNomi = "";
            // A named operation begins at the last letter of its name, so the '(' that follows
            // belongs to it and is taken here. A plain group already begins on its '('.
            if (s[currentIndex + 1] == '(' && turi != AmalTuri.amal_Emas)
            {
                currentIndex++;  
                currentText += s[currentIndex];
            }
            while (s.Length - 1 != currentIndex)
            {
                currentIndex++;
                // A ')' closes this node. The last character of s also ends it, and that character
                // is kept in namedText unless it is ')'.
                if (s[currentIndex] == ')' || s.Length - 1 == currentIndex)
                {
                    currentText += s[currentIndex];
                    namedText += s[currentIndex] == ')' ? amalNomi : amalNomi + s[currentIndex];
                    break; //cur каса хужжатнинг охиригача барча амаллар аниқланиб бўлди
                }
                currentText += s[currentIndex];
                amalNomi += s[currentIndex];
                AmalTuri tur = AmalTuri.amal_Emas;
                     

                // Example: for "dar(x,2)", once the token reads "dar" a child is built that takes
                // "(x,2)". Its namedText becomes "x,2", and this node gains "$" plus the child's
                // letter.
                if (AmalMavjud(amalNomi, ref tur)  || s[currentIndex] == '(')
                {
                    bool qavsBor = false;
                    // Only a plain '(' inside a plain group is marked for drawn brackets. The '('
                    // of a named operation is not.
                    if (tur == AmalTuri.amal_Emas && s[currentIndex] == '(' && turi == AmalTuri.amal_Emas) qavsBor = true;

                    Amal a = new Amal(mainText, currentIndex, tur, AmalNomi, qavsBor);
                    lstAmal.Add(a);
                    namedText +="$"+ a.AmalNomi;
                    
                    currentText += a.GetCurrentString();
                    amalNomi = "";
                }
                // An operator or ',' ends the pending token, and the token is flushed together
                // with the operator into namedText.
                if (StandartAmal(s[currentIndex]))
                {
                    namedText += amalNomi;
                    amalNomi = "";
                }
            }
        }
        //Амал мавжудлигини текширади ва амалга олиб бориш учун бошланишини 
        private bool AmalMavjud(string amal, ref AmalTuri tur)
        {
            // amal is never empty here, because the caller appends a character first. Only exact
            // matches count, so a token such as "xdar" is not an operation.
            switch (amal[0]){
                case 'd':
                    if (amal == "dar"){ tur = AmalTuri.daraja; return true; }
                    else return false;
                case 'i':
                    if (amal == "ild") { tur = AmalTuri.ildiz; return true; }
                    else return false;
                case 'l':
                    if (amal == "log") { tur = AmalTuri.logarifm; return true; }
                    else return false;
                case 'b':
                    if (amal == "bul") { tur = AmalTuri.bulish; return true; }
                    else return false;
                default: return false;
            }
        }
        private bool StandartAmal(char ch)
        {
            switch (ch)
            {
                case '+': return true;
                case '-': return true;
                case '*': return true;
                case '/': return true;
                case '=': return true;
                case '<': return true;
                case '>': return true;
                case ',': return true;
                default: return false;

            }
        }

        public string GetCurrentString()
        {
            // The field gains a leading '(' but the returned text leaves it out, because the
            // parent has already appended that '(' to its own currentText. Each call adds one more
            // '(' to the field.
            if (turi == AmalTuri.amal_Emas)
            {
                currentText = '(' + currentText;
                return currentText.Substring(1);
            }
            else return currentText;
        }


        public AmalTuri turi = AmalTuri.amal_Emas;
        /// <summary>
        /// Static and shared by every node. The parent's loop depends on a child advancing it.
        /// </summary>
        private static int currentIndex;
        /// <summary>
        /// The next name to hand out. It keeps counting across all nodes ever built.
        /// </summary>
        public static char ch = 'A';
        public bool qavs = false;
    }
}
