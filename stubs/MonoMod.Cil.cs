// Stand-in for MonoMod: IL manipulation over Mono.Cecil (ILContext, ILCursor, the Match* checks),
// and in place of runtime detours a chain that each hooked game method runs through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;
using Emit = System.Reflection.Emit;

namespace MonoMod.Cil;

public class ILContext
{
	private static readonly Dictionary<string, Emit.OpCode> EmitOpCodes = typeof(Emit.OpCodes).GetFields()
		.Select(f => (Emit.OpCode)f.GetValue(null)).ToDictionary(o => o.Name);

	// The members that a manipulator brought in, by their references
	private readonly Dictionary<MemberReference, MemberInfo> _imported = new();

	public delegate void Manipulator(ILContext il);

	private ILContext(MethodDefinition method) => Method = method;

	public MethodDefinition Method { get; }

	public Collection<Instruction> Instrs => Method.Body.Instructions;

	internal MethodReference Import(MethodInfo method)
	{
		var reference = Method.Module.ImportReference(method);
		_imported[reference] = method;
		return reference;
	}

	// Reads the body from the stubs' assembly, runs the manipulators on it and compiles the result
	internal static T Compile<T>(MethodInfo body, IEnumerable<Manipulator> manipulators) where T : Delegate
	{
		using var module = ModuleDefinition.ReadModule(body.Module.Assembly.Location);
		var il = new ILContext(module.GetType(body.DeclaringType.FullName).Methods.First(m => m.Name == body.Name));
		foreach (var manipulator in manipulators)
			manipulator(il);

		var parameters = body.GetParameters().Select(p => p.ParameterType).Prepend(body.DeclaringType).ToArray();
		var method = new Emit.DynamicMethod(body.Name, body.ReturnType, parameters, body.DeclaringType, true);
		var gen = method.GetILGenerator();
		// MonoMod keeps the variables a manipulator adds and the method's exception handlers; this
		// stub declares only the original body's locals and emits no try or catch blocks.
		var locals = body.GetMethodBody().LocalVariables.Select(l => gen.DeclareLocal(l.LocalType)).ToArray();
		var labels = il.Instrs.ToDictionary(i => i, _ => gen.DefineLabel());
		foreach (var instr in il.Instrs)
		{
			gen.MarkLabel(labels[instr]);
			var op = EmitOpCodes[instr.OpCode.Name];
			switch (op.OperandType)
			{
				case Emit.OperandType.InlineNone:
					gen.Emit(op);
					break;
				case Emit.OperandType.ShortInlineBrTarget:
					// The long form, since an insertion may move the target out of reach
					gen.Emit(EmitOpCodes[op.Name[..^2]], labels[(Instruction)instr.Operand]);
					break;
				case Emit.OperandType.InlineBrTarget:
					gen.Emit(op, labels[(Instruction)instr.Operand]);
					break;
				case Emit.OperandType.InlineSwitch:
					gen.Emit(op, ((Instruction[])instr.Operand).Select(t => labels[t]).ToArray());
					break;
				case Emit.OperandType.ShortInlineI:
					gen.Emit(op, (sbyte)instr.Operand);
					break;
				case Emit.OperandType.InlineI:
					gen.Emit(op, (int)instr.Operand);
					break;
				case Emit.OperandType.InlineI8:
					gen.Emit(op, (long)instr.Operand);
					break;
				case Emit.OperandType.ShortInlineR:
					gen.Emit(op, (float)instr.Operand);
					break;
				case Emit.OperandType.InlineR:
					gen.Emit(op, (double)instr.Operand);
					break;
				case Emit.OperandType.InlineString:
					gen.Emit(op, (string)instr.Operand);
					break;
				case Emit.OperandType.ShortInlineVar or Emit.OperandType.InlineVar when instr.Operand is VariableDefinition local:
					gen.Emit(op, locals[local.Index]);
					break;
				case Emit.OperandType.ShortInlineVar:
					gen.Emit(op, (byte)((ParameterDefinition)instr.Operand).Sequence);
					break;
				case Emit.OperandType.InlineVar:
					gen.Emit(op, (short)((ParameterDefinition)instr.Operand).Sequence);
					break;
				default:
					var reference = (MemberReference)instr.Operand;
					var member = il._imported.TryGetValue(reference, out var imported) ? imported : body.Module.ResolveMember(reference.MetadataToken.ToInt32());
					switch (member)
					{
						case FieldInfo field:
							gen.Emit(op, field);
							break;
						case ConstructorInfo constructor:
							gen.Emit(op, constructor);
							break;
						case MethodInfo called:
							gen.Emit(op, called);
							break;
						case Type type:
							gen.Emit(op, type);
							break;
					}

					break;
			}
		}

		return (T)method.CreateDelegate(typeof(T));
	}
}

public class ILCursor
{
	private readonly ILContext _context;

	public ILCursor(ILContext context) => _context = context;

	public int Index { get; set; }

	public Instruction Next => Index < _context.Instrs.Count ? _context.Instrs[Index] : null;

	// Searches forward from the cursor and stops before the first match
	public ILCursor GotoNext(params Func<Instruction, bool>[] predicates)
	{
		var instrs = _context.Instrs;
		// MonoMod's GotoNext can also stop after the match when given a MoveType; this one always
		// stops before it.
		for (var i = Index; i + predicates.Length <= instrs.Count; i++)
		{
			if (!predicates.Select((matches, j) => matches(instrs[i + j])).All(m => m)) continue;
			Index = i;
			return this;
		}

		throw new KeyNotFoundException($"No match in {_context.Method.FullName}");
	}

	// Inserts before Next
	public ILCursor Emit(OpCode opcode)
	{
		_context.Instrs.Insert(Index++, Instruction.Create(opcode));
		return this;
	}

	// Calls the delegate's static method
	public ILCursor EmitDelegate<T>(T callback) where T : Delegate
	{
		// MonoMod keeps a delegate's target, so closures and instance methods still work; here the
		// target is dropped and only the method is called.
		_context.Instrs.Insert(Index++, Instruction.Create(OpCodes.Call, _context.Import(callback.Method)));
		return this;
	}
}

public static class InstructionMatch
{
	public static bool MatchLdcR4(this Instruction instr, out float value) => Match(instr, OpCodes.Ldc_R4, out value);

	public static bool MatchLdfld(this Instruction instr, out FieldReference field) => Match(instr, OpCodes.Ldfld, out field);

	public static bool MatchCall(this Instruction instr, out MethodReference method) => Match(instr, OpCodes.Call, out method);

	public static bool MatchCallvirt(this Instruction instr, out MethodReference method) => Match(instr, OpCodes.Callvirt, out method);

	public static bool MatchMul(this Instruction instr) => instr.OpCode == OpCodes.Mul;

	public static bool MatchNeg(this Instruction instr) => instr.OpCode == OpCodes.Neg;

	public static bool MatchLdarg(this Instruction instr, int index) => MatchSlot(instr, OpCodes.Ldarg_0, OpCodes.Ldarg_S, OpCodes.Ldarg, out var found) && found == index;

	public static bool MatchLdloc(this Instruction instr, out int index) => MatchSlot(instr, OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc, out index);

	public static bool MatchStloc(this Instruction instr, out int index) => MatchSlot(instr, OpCodes.Stloc_0, OpCodes.Stloc_S, OpCodes.Stloc, out index);

	private static bool Match<T>(Instruction instr, OpCode opcode, out T operand)
	{
		operand = instr.OpCode == opcode ? (T)instr.Operand : default;
		return instr.OpCode == opcode;
	}

	// The four short forms (e.g. ldloc.0 to ldloc.3), then the forms with an operand
	private static bool MatchSlot(Instruction instr, OpCode first, OpCode shortForm, OpCode longForm, out int index)
	{
		var code = instr.OpCode.Code - first.Code;
		index = code is >= 0 and < 4 ? code
			: instr.OpCode != shortForm && instr.OpCode != longForm ? -1
			: instr.Operand is VariableDefinition local ? local.Index : ((ParameterDefinition)instr.Operand).Sequence;
		return index >= 0;
	}
}

// A hooked game method: its On hooks, newest outermost, over its body, which IL hooks replace
public class HookChain<T> where T : Delegate
{
	private readonly MethodInfo _body;
	private readonly T _original;
	private readonly List<(Delegate Hook, Func<T, T> Wrap)> _hooks = new();
	private readonly List<ILContext.Manipulator> _manipulators = new();
	private T _current;

	public HookChain(Type type, string body)
	{
		_body = type.GetMethod(body, BindingFlags.Instance | BindingFlags.NonPublic);
		_original = _current = (T)_body.CreateDelegate(typeof(T));
	}

	public T Run => _hooks.Aggregate(_current, (inner, hook) => hook.Wrap(inner));

	public void Add(Delegate hook, Func<T, T> wrap) => _hooks.Add((hook, wrap));

	public void Remove(Delegate hook) => _hooks.RemoveAll(h => h.Hook == hook);

	public void AddManipulator(ILContext.Manipulator manipulator)
	{
		_manipulators.Add(manipulator);
		_current = ILContext.Compile<T>(_body, _manipulators);
	}

	public void RemoveManipulator(ILContext.Manipulator manipulator)
	{
		_manipulators.Remove(manipulator);
		_current = _manipulators.Count == 0 ? _original : ILContext.Compile<T>(_body, _manipulators);
	}
}
