/*
 * Builds unicast Source objects from a direction word followed by typed parameter strings. create
 * checks args[0] for in, out or inout and hands the whole array to the matching helper, so helper
 * indices start at 1 and every count includes the direction word. Each parameter is a "TYPE;value"
 * string: INT values go through int.Parse, and STRING_LITERAL values lose their first and last
 * characters before being resolved through DNS or passed on as text. A wrong count, an unknown
 * word or a wrong type tag throws SyntaxException.
 */
using System.Net.Sockets;
using System.Net;
using System;

namespace reform.core
{
	public class UnicastSourceCreator : FactoryCreator<Source>
	{
        /// <summary>
        /// Reported by TypeName and used as the prefix of every error message.
        /// </summary>
        protected static readonly string typeName_ = "unicast";
        
        /// <summary>
        /// Accepts two or three entries: the direction word, an INT port, and optionally a
        /// STRING_LITERAL host.
        /// </summary>
        protected UnicastSource createIn(string[] args) 
        {
            int numParams = args.Length;
            UnicastSource us = null;
            
            if (numParams < 2)
            {
                throw new SyntaxException(typeName_ + " with 'in' data direction requires specification of an input port parameter.  ");
            }
            else if (numParams > 3)
            {
            	throw new SyntaxException("Too many parameters specified for creation of " + typeName_ + " with 'in' data direction.  ");
            }
            
            int port;
            // Splitting "INT;5000" on ';' gives ss[0] = "INT" and ss[1] = "5000"; only those first
            // two pieces are read.
            string [] ss = (args[1]).Split(';');
            if (ss[0] != "INT")
            {
            	throw new SyntaxException("First paramter following " + typeName_ + " with 'in' data direction must be of INT type.  ");
            }
            // int.Parse throws FormatException when the text after the tag is not a whole number,
            // so that input escapes as FormatException rather than SyntaxException.
            port = int.Parse(ss[1]);
            
            
            // With only a port, the source is built from mode and port alone; with a host, the
            // port is paired with the host's address in an IPEndPoint.
            if (numParams == 2)
            {
            	us = new UnicastSource(SourceMode.IN, port);
            }
            else
            {
                ss = (args[2]).Split(';');
                if (ss[0] != "STRING_LITERAL")
                {
                    throw new SyntaxException("Second paramter following " + typeName_ + " with 'in' data direction must be of STRING_LITERAL type.  ");
                }
                
                // Substring(1, Length-2) drops the enclosing characters, so STRING_LITERAL;"host"
                // resolves host, and the first address DNS returns is the one used.
                IPAddress[] ip = Dns.GetHostAddresses(ss[1].Substring(1, ss[1].Length-2));
                us = new UnicastSource(SourceMode.IN, new
            		IPEndPoint(ip[0], port));
            }
            return us;
        }
        
        
        
        /// <summary>
        /// Requires exactly three entries: the direction word, an INT port and a STRING_LITERAL
        /// address. The address is passed to UnicastSource as text rather than being resolved here.
        /// </summary>
        protected UnicastSource createOut(string[] args) 
        {
            int numParams = args.Length;
            
            if (numParams < 3)
            {
                throw new SyntaxException(typeName_ + " with 'out' data direction requires specification of output port and address parameters.  ");
            }
            else if (numParams > 3)
            {
                throw new SyntaxException("Too many parameters specified for creation of " + typeName_ + " with 'out' data direction.  ");
            }
            
            int port;
            string [] ss = (args[1]).Split(';');
            if (ss[0] != "INT")
            {
                throw new SyntaxException("First paramter following " + typeName_ + " with 'out' data direction must be of INT type.  ");
            }
            port = int.Parse(ss[1]);
           
            
            ss = (args[2]).Split(';');
            if (ss[0] != "STRING_LITERAL")
            {
                throw new SyntaxException("Second paramter following " + typeName_ + " with 'out' data direction must be of STRING_LITERAL type.  ");
            }
            string iface = ss[1].Substring(1, ss[1].Length-2);
            
            return new UnicastSource(SourceMode.OUT, iface, port);
        }
        
        
        /// <summary>
        /// Accepts four or five entries; the first parameter is always the output port, and the
        /// count decides how the rest are read.
        /// </summary>
        protected UnicastSource createInOut(string[] args) 
        {
            int numParams = args.Length;
            UnicastSource us = null;
            
            if (numParams < 4)
            {
                throw new SyntaxException(typeName_ + " with 'inout' data direction requires specification of output port and address parameters.  ");
            }
            else if (numParams > 5)
            {
                throw new SyntaxException("Too many parameters specified for creation of " + typeName_ + " with 'inout' data direction.  ");
            }
            
            int port_out;
            string [] ss = (args[1]).Split(';');
            if (ss[0] != "INT")
            {
                throw new SyntaxException("First paramter following " + typeName_ + " with 'inout' data direction must be of INT type.  ");
            }
            port_out = int.Parse(ss[1]);
            
            // Four entries mean out port, in port and interface text. Five entries add a host
            // between the out port and the in port, which is resolved and joined with the out
            // port.
            if (numParams == 4)
            {
                ss = (args[2]).Split(';');
                if (ss[0] != "INT")
                {
                    throw new SyntaxException("Second paramter following " + typeName_ + " with 'inout' data direction must be of INT type.  ");
                }
            	int port_in = int.Parse(ss[1]);
                
                ss = (args[3]).Split(';');
                if (ss[0] != "STRING_LITERAL")
                {
                    throw new SyntaxException("Fourth paramter following " + typeName_ + " with 'inout' data direction must be of STRING_LITERAL type.  ");
                }
                string iface = ss[1].Substring(1, ss[1].Length-2);
                us = new UnicastSource(SourceMode.INOUT, port_out, iface, port_in);
            }
            else
            {
                ss = (args[2]).Split(';');
                if (ss[0] != "STRING_LITERAL")
                {
                    throw new SyntaxException("Second paramter following " + typeName_ + " with 'inout' data direction must be of STRING_LITERAL type.  ");
                }
                // The host is resolved before the in port is parsed, so a DNS failure surfaces
                // even when later parameters are also wrong.
                IPAddress[] ip = Dns.GetHostAddresses(ss[1].Substring(1, ss[1].Length-2));
                
                ss = (args[3]).Split(';');
                if (ss[0] != "INT")
                {
                    throw new SyntaxException("Third paramter following " + typeName_ + " with 'inout' data direction must be of INT type.  ");
                }
            	int port_in = int.Parse(ss[1]);
                
                ss = (args[4]).Split(';');
                if (ss[0] != "STRING_LITERAL")
                {
                    throw new SyntaxException("Fourth paramter following " + typeName_ + " with 'inout' data direction must be of STRING_LITERAL type.  ");
                }
                string iface = ss[1].Substring(1, ss[1].Length-2);
                // Here the out port ends up in the endpoint alongside the resolved host, while the
                // in port and the interface text go in as separate arguments.
                us = new UnicastSource(SourceMode.INOUT, new 
            		IPEndPoint(ip[0], port_out), iface, port_in);
            }
            return us;
        }
        

        
        
        /// <summary>
        /// Entry point reached through FactoryCreator; it returns the helper's result unchanged.
        /// </summary>
        public Source create(params string[] args) 
		{
		    int numParams = args.Length;
            UnicastSource us = null;
		    
		    // An empty array fails here before args[0] is read. A direction word that matches none
		    // of the three exactly, including one that differs only in case, falls to the final
		    // branch.
		    if (numParams < 1) 
		    {
		        throw new SyntaxException(typeName_ + " must be followed by an (in|out|inout) data direction specifier and port/address parameters.  ");
		    }
		    else if (args[0] == "in") 
		    {
		        us = createIn(args);
		    }
		    else if (args[0] == "out") 
		    {
		        us = createOut(args);
		    }
		    else if (args[0] == "inout") 
		    {
                us = createInOut(args);
		    }
		    else 
		    {
		        throw new SyntaxException(typeName_ + " must be followed by an (in|out|inout) data direction specifier.  ");
		    }
		    return us;
		}
		
		public string TypeName { get { return typeName_; } }
	}
}
