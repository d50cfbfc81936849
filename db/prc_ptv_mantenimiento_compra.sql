-- prc_ptv_mantenimiento_compra (clsCompra, clsCompraReporteMaximosMinimos): consultas de compra, plan del proveedor y
-- documentos de compra (DOC_).
-- Consultas de compra, una fila por unidad de venta y proveedor (sus condiciones activas, PPR_) de la empresa intEmpID:
-- existencias de la unidad en la bodega intBodID (0 o no enviada: todas), PVF, descuento y bonificacion del proveedor,
-- PVP y el pedido sugerido: COM_CANTIDAD_PEDIDO = maxima - actual cuando es positivo, COM_VALOR_PEDIDO = pedido x PVF.
--   SELECT_COMPRAS, SELECT_COMPRAS_BARRAS, SELECT_COMPRAS_BARRAS_M, SELECT_COMPRAS_BARRAS_M_LOTE (con PROMEDIODIARIO y
--   PROMEDIOSEMANAL de ventas), SELECT_COMPRAS_SAP (codigo SAP, PRD_CODIGO, igual a varCodigo), SELECT_COMPRAS_NOT (solo
--   las unidades cuya existencia no esta entre su minima y su maxima), SELECT_COMPRAS_REPORTE_MAX_MIN (abajo).
--   Filtros: texto vacio o id 0 no filtra; intSinID sintoma, intProID proveedor, intTerID proveedor cuando es mayor que 0
--   (funSelectProductoComprasBasePorTercero envia -1 si no lo recibe); intMinMax 1 (o no enviado) todas, otro valor solo
--   las que estan bajo su minima.
--   SELECT_COMPRAS_REPORTE_MAX_MIN: con los ajustes de ptv_ajuste_max_min (02_ajustes.sql) y las ventas (ptv_venta) de los
--   DIAS_ANALIZAR dias antes de hoy, cada cifra del total vendido (se multiplica antes de dividir para DIAS_ANALIZAR):
--   diaria = vendido / dias, mensual = vendido x 30 / dias, minima = vendido x TR (DIASLLEGARPEDIDO_ANALIZAR_TR) / dias,
--   maxima = vendido x (TR + TA (ABSTECIMIENTO_ANALIZAR_TA)) / dias, redondeadas hacia arriba; pedido = maxima - actual
--   cuando es positivo; dias de stock = actual x dias / vendido. Las columnas _CAJAS dividen para PRU_FACTOR (unidades de
--   venta por caja). La misma fila lleva las columnas de clsCompra (minima, maxima y pedido calculados).
--   SELECT_OFERTAS: proveedores que ofrecen la unidad intID con PVF menor, descuento o bonificacion mayores que los enviados.
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funSelectProductoComprasBase y funSelectProductoComprasBasePorTercero: cualquiera de las consultas de compra.
--   funAnulaCompra: ANULA_COMPRA, el documento intID queda anulado (DOC_ESTADO 0) con el motivo varPrdID.
--   funUpdateCompra: UPDATE_COMPRA, el documento con factura varCodigo, proveedor intTerID y autorizacion varAutorizacion
--     toma la factura varReferenciaNew, la autorizacion varAutorizacionNew y los totales enviados.
--   Las dos devuelven las filas cambiadas.
-- UPDATE_PLAN: PVF, descuento y bonificacion del proveedor intTerID para el producto intPrdID (crea la condicion si falta;
--   varUsuarioCrea es el usuario); devuelve su PPR_ID.
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_compra(
    IN varSentencia VARCHAR(50),
    IN varCodigo VARCHAR(50),
    IN varCodigoBarras VARCHAR(50),
    IN intTprID INT,
    IN varDescripcion VARCHAR(300),
    IN intMarID INT,
    IN varCategoria VARCHAR(200),
    IN intEmpID INT,
    IN varTipoUnidad VARCHAR(50),
    IN intSinID INT,
    IN intProID INT,
    IN intMinMax INT,
    IN intBodID INT,
    IN intTerID INT,
    IN intID INT,
    IN decPVF DECIMAL(18,4),
    IN decDescuento DECIMAL(18,4),
    IN intBonificacion INT,
    IN intPrdID INT,
    IN varUsuarioCrea VARCHAR(50),
    IN varPrdID VARCHAR(300),
    IN decDOC_SUBTOTAL DECIMAL(18,4),
    IN decDOC_TOTAL_DESCUENTO DECIMAL(18,4),
    IN decDOC_IMPUESTO_CERO DECIMAL(18,4),
    IN decDOC_IMPUESTO_IVA DECIMAL(18,4),
    IN decDOC_TOTAL DECIMAL(18,4),
    IN decDOC_VALOR_IVA DECIMAL(18,4),
    IN varReferenciaNew VARCHAR(50),
    IN varAutorizacion VARCHAR(100),
    IN varAutorizacionNew VARCHAR(100))
BEGIN
    DECLARE intPprID INT;
    CASE
    WHEN varSentencia IN ('SELECT_COMPRAS', 'SELECT_COMPRAS_BARRAS', 'SELECT_COMPRAS_BARRAS_M', 'SELECT_COMPRAS_BARRAS_M_LOTE',
                          'SELECT_COMPRAS_SAP', 'SELECT_COMPRAS_NOT', 'SELECT_COMPRAS_REPORTE_MAX_MIN', 'SELECT_OFERTAS') THEN
        SELECT b.*, b.VENDIDO * 7 / b.DIAS_ANALIZAR AS PROMEDIOSEMANAL,
               GREATEST(b.INV_EXISTENCIA_MAXIMA - b.INV_EXISTENCIA_ACTUAL, 0) AS COM_CANTIDAD_PEDIDO,
               GREATEST(b.INV_EXISTENCIA_MAXIMA - b.INV_EXISTENCIA_ACTUAL, 0) * b.PPR_PVF AS COM_VALOR_PEDIDO,
               b.VENDIDO * 30 / b.DIAS_ANALIZAR AS VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD, b.PROMEDIODIARIO AS VENTA_PROMEDIO_DIARIO_CPR_UNIDAD,
               b.INV_EXISTENCIA_ACTUAL AS INV_EXISTENCIA_ACTUAL_UNIDAD, b.INV_EXISTENCIA_MINIMA AS INV_EXISTENCIA_MINIMA_UNIDAD,
               b.INV_EXISTENCIA_MAXIMA AS INV_EXISTENCIA_MAXIMA_UNIDAD,
               GREATEST(b.INV_EXISTENCIA_MAXIMA - b.INV_EXISTENCIA_ACTUAL, 0) AS CANTIDAD_PEDIDO_UNIDAD,
               b.VENDIDO * 30 / (b.DIAS_ANALIZAR * b.CAJA) AS VENTA_PROMEDIO_MENSUAL_VPM_CAJAS,
               b.VENDIDO / (b.DIAS_ANALIZAR * b.CAJA) AS VENTA_PROMEDIO_DIARIO_CPR_CAJAS,
               FLOOR(b.INV_EXISTENCIA_ACTUAL / b.CAJA) AS INV_EXISTENCIA_ACTUAL_CAJAS,
               CEILING(b.INV_EXISTENCIA_MINIMA / b.CAJA) AS INV_EXISTENCIA_MINIMA_CAJAS,
               CEILING(b.INV_EXISTENCIA_MAXIMA / b.CAJA) AS INV_EXISTENCIA_MAXIMA_CAJAS,
               CEILING(GREATEST(b.INV_EXISTENCIA_MAXIMA - b.INV_EXISTENCIA_ACTUAL, 0) / b.CAJA) AS CANTIDAD_PEDIDO_CAJAS,
               FLOOR(b.INV_EXISTENCIA_ACTUAL * b.DIAS_ANALIZAR / NULLIF(b.VENDIDO, 0)) AS DIAS_STOCK_DS
        FROM (SELECT p.PRD_CODIGO, r.TER_ID, t.PRV_RAZONSOCIAL AS TER_RAZONSOCIAL, u.PRU_ID, p.PRD_ID, p.PRD_DESCRIPCION, u.UDM_ID,
                     m.UDM_DESCRIPCION, m.UDM_DESCRIPCION AS UDM_MEDIDA_COM, u.PRU_FACTOR, IFNULL(NULLIF(u.PRU_FACTOR, 0), 1) AS CAJA,
                     r.PPR_PVF, r.PPR_PTJE_DESCUENTO, r.PPR_BONIFICACION, c.PPC_PVP, intEmpID AS INV_EMP_ID, p.PRD_IVA,
                     p.PRD_TIPO_PERCHA, p.PRD_TIPO_BANDEJA, a.MAR_DESCRIPCION, CURDATE() - INTERVAL j.DIAS_ANALIZAR DAY AS FECHA_INICIO,
                     CURDATE() AS FECHA_FIN, j.DIAS_ANALIZAR, j.ABSTECIMIENTO_ANALIZAR_TA, j.DIASLLEGARPEDIDO_ANALIZAR_TR,
                     IFNULL(v.VENDIDO, 0) AS VENDIDO, IFNULL(v.VENDIDO, 0) / j.DIAS_ANALIZAR AS PROMEDIODIARIO,
                     IFNULL(s.ACTUAL, 0) AS INV_EXISTENCIA_ACTUAL,
                     IF(varSentencia = 'SELECT_COMPRAS_REPORTE_MAX_MIN',
                        CEILING(IFNULL(v.VENDIDO, 0) * j.DIASLLEGARPEDIDO_ANALIZAR_TR / j.DIAS_ANALIZAR), IFNULL(s.MINIMA, 0)) AS INV_EXISTENCIA_MINIMA,
                     IF(varSentencia = 'SELECT_COMPRAS_REPORTE_MAX_MIN',
                        CEILING(IFNULL(v.VENDIDO, 0) * (j.DIASLLEGARPEDIDO_ANALIZAR_TR + j.ABSTECIMIENTO_ANALIZAR_TA) / j.DIAS_ANALIZAR),
                        IFNULL(s.MAXIMA, 0)) AS INV_EXISTENCIA_MAXIMA
              FROM ptv_producto_unidad u
              JOIN ptv_producto p ON p.PRD_ID = u.PRD_ID
              JOIN ptv_proveedor_producto r ON r.PRD_ID = p.PRD_ID AND r.PPR_EMP_ID = intEmpID AND r.PPR_ESTADO = 1
              JOIN gen_proveedor t ON t.PRV_ID = r.TER_ID
              JOIN ptv_ajuste_max_min j
              LEFT JOIN ptv_marca a ON a.MAR_ID = p.MAR_ID
              LEFT JOIN ptv_categoria k ON k.CAT_ID = p.CAT_ID
              LEFT JOIN ptv_unidad_medida m ON m.UDM_ID = u.UDM_ID
              LEFT JOIN ptv_producto_precio c ON c.PRU_ID = u.PRU_ID
              LEFT JOIN (SELECT PRU_ID, SUM(INV_EXISTENCIA_ACTUAL) AS ACTUAL, SUM(INV_EXISTENCIA_MINIMA) AS MINIMA,
                                SUM(INV_EXISTENCIA_MAXIMA) AS MAXIMA
                         FROM ptv_inventario
                         WHERE INV_EMP_ID = intEmpID AND (IFNULL(intBodID, 0) = 0 OR BOG_ID = intBodID)
                         GROUP BY PRU_ID) s ON s.PRU_ID = u.PRU_ID
              LEFT JOIN (SELECT PRU_ID, SUM(VEN_CANTIDAD) AS VENDIDO
                         FROM ptv_venta JOIN ptv_ajuste_max_min
                         WHERE VEN_EMP_ID = intEmpID AND (IFNULL(intBodID, 0) = 0 OR BOG_ID = intBodID)
                           AND VEN_FECHA >= CURDATE() - INTERVAL DIAS_ANALIZAR DAY AND VEN_FECHA < CURDATE()
                         GROUP BY PRU_ID) v ON v.PRU_ID = u.PRU_ID
              WHERE p.PRD_EMP_ID = intEmpID
                AND IFNULL(p.PRD_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
                AND (varSentencia <> 'SELECT_COMPRAS_SAP' OR IFNULL(varCodigo, '') = '' OR p.PRD_CODIGO = varCodigo)
                AND IFNULL(p.PRD_CODIGO_BARRAS, '') LIKE CONCAT('%', IFNULL(varCodigoBarras, ''), '%')
                AND (IFNULL(intTprID, 0) = 0 OR p.TPR_ID = intTprID)
                AND IFNULL(p.PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
                AND (IFNULL(intMarID, 0) = 0 OR p.MAR_ID = intMarID)
                AND IFNULL(k.CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varCategoria, ''), '%')
                AND IFNULL(u.PRU_TIPO_UNIDAD, '') LIKE CONCAT('%', IFNULL(varTipoUnidad, ''), '%')
                AND (IFNULL(intSinID, 0) = 0 OR EXISTS (SELECT 1 FROM ptv_producto_sintoma x
                                                        WHERE x.PRD_ID = p.PRD_ID AND x.SIN_ID = intSinID AND x.SIP_ESTADO = 1))
                AND (IFNULL(intProID, 0) = 0 OR r.TER_ID = intProID)
                AND (IFNULL(intTerID, 0) <= 0 OR r.TER_ID = intTerID)
                AND (varSentencia <> 'SELECT_OFERTAS' OR (u.PRU_ID = intID AND (r.PPR_PVF < decPVF OR r.PPR_PTJE_DESCUENTO > decDescuento
                                                                             OR r.PPR_BONIFICACION > intBonificacion)))) b
        WHERE (IFNULL(intMinMax, 1) = 1 OR b.INV_EXISTENCIA_ACTUAL < b.INV_EXISTENCIA_MINIMA)
          AND (varSentencia <> 'SELECT_COMPRAS_NOT' OR b.INV_EXISTENCIA_ACTUAL NOT BETWEEN b.INV_EXISTENCIA_MINIMA AND b.INV_EXISTENCIA_MAXIMA)
        ORDER BY b.PRD_DESCRIPCION, b.PRU_FACTOR, b.PPR_PVF, b.TER_RAZONSOCIAL;
    WHEN varSentencia = 'UPDATE_PLAN' THEN
        SET intPprID = (SELECT MIN(PPR_ID) FROM ptv_proveedor_producto WHERE PPR_EMP_ID = intEmpID AND PRD_ID = intPrdID AND TER_ID = intTerID);
        IF intPprID IS NULL THEN
            INSERT INTO ptv_proveedor_producto (PPR_EMP_ID, PRD_ID, TER_ID, PPR_PVF, PPR_PTJE_DESCUENTO, PPR_BONIFICACION, PPR_ESTADO,
                PPR_USUARIO_CREA, PPR_FECHA_CREA)
            VALUES (intEmpID, intPrdID, intTerID, decPVF, decDescuento, intBonificacion, 1, varUsuarioCrea, NOW());
            SET intPprID = LAST_INSERT_ID();
        ELSE
            UPDATE ptv_proveedor_producto
            SET PPR_PVF = decPVF, PPR_PTJE_DESCUENTO = decDescuento, PPR_BONIFICACION = intBonificacion,
                PPR_USUARIO_MODIFICA = varUsuarioCrea, PPR_FECHA_MODIFICA = NOW()
            WHERE PPR_ID = intPprID;
        END IF;
        SELECT intPprID AS PPR_ID;
    WHEN varSentencia = 'ANULA_COMPRA' THEN
        UPDATE ptv_documento
        SET DOC_ESTADO = 0, DOC_MOTIVO_ANULACION = varPrdID, DOC_USUARIO_MODIFICA = varUsuarioCrea, DOC_FECHA_MODIFICA = NOW()
        WHERE DOC_ID = intID;
        SELECT ROW_COUNT() AS FILAS;
    WHEN varSentencia = 'UPDATE_COMPRA' THEN
        UPDATE ptv_documento
        SET DOC_REFERENCIA = varReferenciaNew, DOC_AUTORIZACION = varAutorizacionNew, DOC_SUBTOTAL = decDOC_SUBTOTAL,
            DOC_TOTAL_DESCUENTO = decDOC_TOTAL_DESCUENTO, DOC_IMPUESTO_CERO = decDOC_IMPUESTO_CERO, DOC_IMPUESTO_IVA = decDOC_IMPUESTO_IVA,
            DOC_TOTAL = decDOC_TOTAL, DOC_VALOR_IVA = decDOC_VALOR_IVA, DOC_USUARIO_MODIFICA = varUsuarioCrea, DOC_FECHA_MODIFICA = NOW()
        WHERE DOC_REFERENCIA = varCodigo AND DOC_TER_ID = intTerID AND IFNULL(DOC_AUTORIZACION, '') = IFNULL(varAutorizacion, '');
        SELECT ROW_COUNT() AS FILAS;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_compra', varSentencia);
    END CASE;
END //
DELIMITER ;
