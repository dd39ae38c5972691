namespace Weiqi.Sgf
{
    using System;
    using System.IO;
    using System.Text;

    public class SgfParse
    {
        /// <summary>
        /// Reads characters until the stream ends; the exception thrown at end of stream stops the
        /// loop, so any read error also just truncates the result.
        /// </summary>
        public static string readSgfFile(BinaryReader reader)
        {
            StringBuilder builder = new StringBuilder("");
            try
            {
                bool flag = false;
                while (true)
                {
                    char ch = reader.ReadChar();
                    // char is unsigned, so this test never succeeds and the loop ends only through
                    // an exception.
                    if (ch < '\0')
                    {
                        break;
                    }
                    char c = ch;
                    if (c == '[')
                    {
                        flag = true;
                    }
                    else if (c == ']')
                    {
                        flag = false;
                    }
                    // Whitespace and control characters outside [...] are dropped, while text
                    // inside values is kept as written.
                    if (!flag && (char.IsControl(c) || char.IsWhiteSpace(c)))
                    {
                        continue;
                    }
                    builder.Append(c);
                }
            }
            catch (Exception)
            {
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each '(' outside a value opens a child of the current node and each ')' closes it,
        /// parses it and returns to the parent; the first '(' belongs to the root.
        /// </summary>
        public static SgfNode createTree(string sgfQipu)
        {
            SgfNode root = new SgfNode();
            bool flag = false;
            char ch;
            bool flag2 = false;
            SgfNode currentNode = root;
            for (int i = 0; i < sgfQipu.Length; i++)
            {
                ch = sgfQipu[i];
                if (ch == '(')
                {
                    if (!flag)
                    {
                        if (!flag2)
                        {
                            flag2 = true;
                            root.startPosition = i;
                        }
                        else
                        {
                            SgfNode child = new SgfNode();
                            child.startPosition = i;
                            child.setParent(currentNode);
                            currentNode.addChild(child);
                            currentNode = child;
                        }
                    }
                }
                else if (ch == ')')
                {
                    if (!flag)
                    {
                        currentNode.endPosition = i;
                        if (!currentNode.hasParsed)
                        {
                            parseNode(currentNode, sgfQipu);
                            currentNode.hasParsed = true;
                        }
                        // An unmatched ')' is absorbed by the root instead of walking above it.
                        if (currentNode != root)
                        {
                            currentNode = currentNode.getParent();
                        }
                    }
                }
                else if (ch == '[')
                {
                    flag = true;
                }
                else if (ch == ']')
                {
                    flag = false;
                }
            }
            return root;
        }

        public static void parseNode(SgfNode node, string sgfQipu)
        {
            bool flag = false;
            int startPosition = 0;
            int num2 = -1;
            int num3 = -1;
            // Finds the first ';' and the first nested '(' outside values; the node's own text
            // runs from that ';' to that '(', inclusive.
            for (int i = node.startPosition + 1; i <= node.endPosition; i++)
            {
                char ch = sgfQipu[i];
                if (ch == '[')
                {
                    flag = true;
                }
                else if (ch == ']')
                {
                    flag = false;
                }
                if (!flag)
                {
                    if ((ch == ';') && (num2 == -1))
                    {
                        num2 = i;
                    }
                    else if ((ch == '(') && (num3 == -1))
                    {
                        num3 = i;
                    }
                    if ((num2 != -1) && (num3 != -1))
                    {
                        break;
                    }
                }
            }
            if (num2 == -1)
            {
                num2 = node.startPosition + 1;
            }
            if (num3 == -1)
            {
                num3 = node.endPosition;
            }
            node.content = sgfQipu.Substring(num2, (num3 + 1) - num2);
            flag = false;
            for (int i = 0; i < node.content.Length; i++)
            {
                char ch = node.content[i];
                if (((ch == ';') || (ch == ')')) || (ch == '('))
                {
                    // Splits the content at ';', '(' or ')' outside values; a piece shorter than 2
                    // characters holds no property and is skipped.
                    if (!flag && ((i - startPosition) >= 2))
                    {
                        SgfActions actions = new SgfActions(startPosition, i);
                        parseActions(actions, node.content);
                        node.addActions(actions);
                        startPosition = i;
                    }
                }
                else if (ch == '[')
                {
                    flag = true;
                }
                else if (ch == ']')
                {
                    flag = false;
                }
            }
        }

        public static void parseActions(SgfActions actions, string sgfQipu)
        {
            // a holds the last delimiter and num its position; the text between a ';' or ']' and
            // the next '[' is the property name. A ';' inside a value is part of the value.
            char a = '(';
            int num = 0;
            SgfAction action = null;
            for (int i = actions.startPosition; i <= actions.endPosition; i++)
            {
                char ch = sgfQipu[i];
                if ((ch == ';') && (a != '['))
                {
                    a = ch;
                    num = i;
                }
                else if (ch == '[')
                {
                    if (i - num > 1)
                    {
                        if ((a == ';') || (a == ']'))
                        {
                            action = actions.addAction();
                            action.setFlag(sgfQipu.Substring(num + 1, i - num - 1));
                        }
                    }
                    a = ch;
                    num = i;
                }
                else if (ch == ']')
                {
                    // An empty value "[]" is skipped, as is a value with no property name in front
                    // of it.
                    if ((i - num) > 1)
                    {
                        if ((a == '[') && (action != null))
                        {
                            action.add(new SgfSubAction(sgfQipu.Substring(num + 1, i - num - 1)));
                        }
                    }
                    a = ch;
                    num = i;
                }
            }
        }
    }
}
